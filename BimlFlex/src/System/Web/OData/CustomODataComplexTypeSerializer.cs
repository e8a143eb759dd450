/*
 * Serializes Response objects as OData resources whose properties come from the object's
 * Properties dictionary rather than from its declared members. Any other instance falls through to
 * the standard resource serialization.
 */
using Microsoft.OData;
using Microsoft.OData.Edm;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Formatter.Serialization;
using System.Linq;
using Newtonsoft.Json;
using BimlFlex.Data;

namespace System.Web.OData
{
    public class CustomODataComplexTypeSerializer : ODataResourceSerializer
    {
        public CustomODataComplexTypeSerializer(ODataSerializerProvider serializerProvider) : base(serializerProvider)
        {
        }

        //This method will be executed when queying the OData endpoint for a Response complex type
        public override ODataResource CreateResource(SelectExpandNode selectExpandNode, ResourceContext resourceContext)
        {
            var graph = resourceContext.ResourceInstance;

            if (graph is Response response)
            {
                // The type name is taken from the structured type in the context. Each dictionary
                // key becomes a property name, and each value is written as raw JSON from
                // Json.NET, so nested objects and arrays keep their shape without needing their
                // own EDM type. For example, the key Count with the value 3 gives a property Count
                // with the raw text 3.
                return new ODataResource
                {
                    TypeName = resourceContext.StructuredType.FullTypeName(),
                    Properties = response.Properties.Keys.Select(key => new ODataProperty
                    {
                        Name = key,
                        Value = new ODataUntypedValue
                        {
                            RawValue = JsonConvert.SerializeObject(response.Properties[key])

                        }
                    })
                };
            }

            return base.CreateResource(selectExpandNode, resourceContext);
        }
    }
}
