/*
 * Same two-string shape as GetRequiredBundleVersion_Result, and both members may be null.
 */
namespace BimlFlex.EdmModels
{
    public partial class GetVersion_Result
    {
        public string DatabaseName { get; set; }
        public string VersionNumber { get; set; }
    }
}
