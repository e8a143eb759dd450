/*
 * Three-string result-row shape with no logic, in which every member may be null.
 */
namespace BimlFlex.EdmModels
{
    public partial class GetModelEnums_Result
    {
        public string Entity { get; set; }
        public string EnumName { get; set; }
        public string Code { get; set; }
    }
}
