/*
 * Supplies an Entity Framework migrations configuration for AppDbContext that keeps the base class
 * defaults.
 */
using System.Data.Entity.Migrations;

namespace BimlFlex.Data.Context
{
	internal sealed class Configuration : DbMigrationsConfiguration<AppDbContext>
	{
		public Configuration()
		{
		}
	}
}
