/*
 * Request body made of three free-text fields: extra information, a schema and an entity name.
 */
namespace BimlFlex.Controllers
{
    public class TransformativeBrokerRequestBody
    {
        public string additionalInfo { get; set; }
        public string schema { get; set; }
        public string entityName { get; set; }
    }
}
