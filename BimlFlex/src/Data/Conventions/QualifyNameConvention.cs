/*
 * Renames chosen store-model columns by putting their declaring type's name in front, so that
 * shared property names differ from table to table.
 */
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;

namespace BimlFlex.Data.Conventions
{
    public class QualifyNameConvention : IStoreModelConvention<EdmProperty>
    {
        private readonly string[] _propertiesToQualify;

        public QualifyNameConvention(string[] propertiesToQualify)
        {
            _propertiesToQualify = propertiesToQualify;
        }

        public void Apply(EdmProperty property, DbModel model)
        {
            // The match is exact and case-sensitive. For example, with { "Id" }, the column Id on
            // type Customer becomes CustomerId, and other columns keep their names.
            if (_propertiesToQualify.Contains(property.Name))
                property.Name = property.DeclaringType.Name + property.Name;
        }
    }
}
