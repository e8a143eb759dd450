/*
 * Routes payload serialization for Response to one shared custom serializer and leaves every other
 * type to the default provider.
 */
using Microsoft.OData.Edm;
using Microsoft.AspNet.OData.Formatter.Serialization;
using System.Net.Http;
using BimlFlex.Data;

namespace System.Web.OData
{
    public class CustomODataSerializerProvider : DefaultODataSerializerProvider
    {
        private CustomODataComplexTypeSerializer _schemaSerializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomODataSerializerProvider"/> class.
        /// </summary>
        public CustomODataSerializerProvider(IServiceProvider rootContainer) : base(rootContainer)
        {
            // The serializer is built once and is given this provider, so serializers for nested
            // values are also looked up through the custom provider.
            this._schemaSerializer = new CustomODataComplexTypeSerializer(this);
        }

        public override ODataSerializer GetODataPayloadSerializer(Type type, HttpRequestMessage request)
        {
            if (type == typeof(Response))
            {
                return _schemaSerializer;
            }

            return base.GetODataPayloadSerializer(type, request);
        }
        
    }
}
