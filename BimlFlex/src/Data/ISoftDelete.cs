namespace BimlFlex.Data
{
    /// <summary>
    /// SoftDelete interface that allows usage of BimlFlexEntities global query filters from code-first.
    /// </summary>
    public interface ISoftDelete
    {
        bool? IsDeleted { get; set; }
    }
}
