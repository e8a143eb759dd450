using Microsoft.OData.Edm;
using System.Net.Http;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using Microsoft.AspNet.OData.Formatter.Serialization;

namespace System.Web.OData
{
    public class CustomODataDeserializerProvider : DefaultODataDeserializerProvider
    {
        public CustomODataDeserializerProvider(IServiceProvider rootContainer) : base(rootContainer)
        {
        }

        public override ODataDeserializer GetODataDeserializer(Type type, HttpRequestMessage request)
        {
            // For Delta<T> the deserializer of T itself is returned; every other type, generic or
            // not, uses the default lookup.
            if (type.IsGenericType &&
                       type.GetGenericTypeDefinition() == typeof(Delta<>))
            {
                // change the delta to the query type so that the nested attribute do not need to have (Nullable)
                return base.GetODataDeserializer(type.GenericTypeArguments[0], request);
            }
            return base.GetODataDeserializer(type, request);
        }

    }
}
