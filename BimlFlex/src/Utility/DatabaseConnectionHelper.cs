using System.Linq;
using System.Net.Http;
using BimlFlex.Data.Context;
using BimlFlex.EdmModels;
using Newtonsoft.Json;

namespace BimlFlex.Utility
{
    internal static class DatabaseConnectionHelper
    {
        /// <summary>
        /// Reads the request's scope from its Global-Filter header (an empty filter without it) and
        /// opens the database-first context on the "BimlFlexEntities" connection.
        /// </summary>
        public static void InitializeDatabaseConnection(ref BimlFlexEntities db, ref GlobalFilter globalFilter, HttpRequestMessage request)
        {
            globalFilter = new GlobalFilter();
            if (request.Headers.TryGetValues("Global-Filter", out var values))
                globalFilter = JsonConvert.DeserializeObject<GlobalFilter>(values.First(), new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            db = new BimlFlexEntities();
        }
    }
}
