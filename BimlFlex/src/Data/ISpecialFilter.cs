using System;

namespace BimlFlex.Data
{
    /// <summary>
    /// SpecialFilter interface that allows usage of BimlFlexEntities global query filters from code-first.
    /// </summary>
    public interface ISpecialFilter
    {
        Guid CustomerUID { get; set; }
        Guid VersionUID { get; set; }
    }
}
