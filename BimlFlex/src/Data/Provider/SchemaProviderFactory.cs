/*
 * Returns the TSQL schema provider only when the data source's Provider is exactly "TSQL"; any
 * other value, null included, throws ArgumentException.
 */
using System;

namespace BimlFlex.Data.Provider
{
    class SchemaProviderFactory
    {
        public ISchemaProvider Create(DataSource dataSource)
        {
            var providerType = dataSource.Provider;
			
            if(providerType == "TSQL")
            {
                return new Data.Provider.TSQL.SchemaProvider();
            }
			
            throw new ArgumentException("No expression provider was found", "Provider");
        }
    }
}
