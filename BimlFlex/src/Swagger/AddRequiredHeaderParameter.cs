/*
 * Swashbuckle operation filter that adds a required Global-Filter header parameter, with a JSON
 * default value, to every API operation in the generated Swagger document.
 */
using System.Collections.Generic;
using Swashbuckle.Swagger;
using System.Web.Http.Description;

namespace BimlFlex.Swagger
{
    public class AddRequiredHeaderParameter : IOperationFilter
    {
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            // The parameter list can be null, so it is created before Add to avoid a
            // NullReferenceException.
            if (operation.parameters == null)
                operation.parameters = new List<Parameter>();

            operation.parameters.Add(new Parameter
            {
                name = "Global-Filter",
                @in = "header",
                type = "string",
                description = "Global Filters",
                required = true,
                @default = "{\"connection\":{\"server\":\".\", \"database\":\"BimlFlex\",\"useWindowsAuth\":true,\"myConnectionStrings\":false,\"myExclusions\":false,\"showDeleted\":false,\"showExcluded\":false},\"customer\":\"00000000-0000-0000-0000-000000000001\",\"version\":\"ccf50689-8b05-40c6-8039-7da9349b8999\"}"
            });

        }
    }
}
