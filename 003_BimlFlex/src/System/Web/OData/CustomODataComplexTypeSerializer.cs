using Microsoft.OData.Core;
using Microsoft.OData.Edm;
using System.Web.OData.Formatter.Serialization;
using System.Linq;
using Newtonsoft.Json;
using BimlFlex.Data;

namespace System.Web.OData
{
    public class CustomODataComplexTypeSerializer : ODataComplexTypeSerializer
    {
        public CustomODataComplexTypeSerializer(ODataSerializerProvider serializerProvider) : base(serializerProvider)
        {
        }

        //This method will be executed when queying the OData endpoint for a Response complex type
        public override ODataComplexValue CreateODataComplexValue(object graph, IEdmComplexTypeReference complexType, ODataSerializerContext writeContext)
        {

            // Each entry in a Response's Properties becomes a property whose raw value is its JSON
            // text, so dynamic values need no EDM type. Other graphs use the default serializer.
            if (graph is Response response)
            {
                return new ODataComplexValue
                {
                    TypeName = complexType.FullName(),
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

            return base.CreateODataComplexValue(graph, complexType, writeContext);
        }
    }
}
