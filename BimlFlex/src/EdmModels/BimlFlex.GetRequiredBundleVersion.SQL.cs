/*
 * Two-string result-row shape with no logic, in which both members may be null.
 */
namespace BimlFlex.EdmModels
{
    public partial class GetRequiredBundleVersion_Result
    {
        public string DatabaseName { get; set; }
        public string VersionNumber { get; set; }
    }
}
