/*
 * Contract for producing a Schema from a given DataSource.
 */
using BimlFlex.Data.Model;

namespace BimlFlex.Data.Provider
{
    public interface ISchemaProvider
    {
        Schema GetSchema(DataSource dataSource);
    }
}
