/*
 * Carries a database name and a version number as plain strings.
 */
namespace BimlFlex.Data.ReturnModels
{
    public class GetVersionReturnModel
    {
        public string DatabaseName { get; set; }
        public string VersionNumber { get; set; }
    }
}
