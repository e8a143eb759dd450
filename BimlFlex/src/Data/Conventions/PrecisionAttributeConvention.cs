using System.ComponentModel.DataAnnotations;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;

namespace BimlFlex.Data.Conventions
{
    /// <summary>
    /// Precision configuration convention for properties with <see cref="PrecisionAttribute">PrecisionAttribute</see>
    /// </summary>
    public class PrecisionAttributeConvention : Convention
    {        /// <summary>
        /// Constructs a new PrecisionAttributeConvention object
        /// </summary>
        public PrecisionAttributeConvention()
        {
            // Having returns null for properties without the attribute, and those are left
            // unconfigured; otherwise the attribute's precision and scale go to the column, e.g.
            // 18 and 4 for decimal(18,4).
            this.Properties()
                .Having(x => x.GetCustomAttributes(typeof(PrecisionAttribute), false).FirstOrDefault() as PrecisionAttribute)
                .Configure((c, precisionAttribute) => c.HasPrecision(precisionAttribute.Precision, precisionAttribute.Scale));
        }
    }
}
