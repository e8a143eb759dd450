using Microsoft.OData.Edm;
using System.Net.Http;
using System.Web.OData.Formatter.Deserialization;
using System.Web.OData.Formatter.Serialization;

namespace System.Web.OData
{
    public class CustomODataDeserializerProvider : DefaultODataDeserializerProvider
    {
        public override ODataDeserializer GetODataDeserializer(IEdmModel model, Type type, HttpRequestMessage request)
        {
            // For Delta<T> the deserializer of T itself is returned; every other type, generic or
            // not, uses the default lookup.
            if (type.IsGenericType &&
                       type.GetGenericTypeDefinition() == typeof(Delta<>))
            {
                // change the delta to the query type so that the nested attribute do not need to have (Nullable)
                return base.GetODataDeserializer(model, type.GenericTypeArguments[0], request);
            }
            return base.GetODataDeserializer(model, type, request);
        }

    }
}
