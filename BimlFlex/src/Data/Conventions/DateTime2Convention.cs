/*
 * Maps DateTime properties in the model to SQL Server datetime2 columns once this convention is
 * registered.
 */
using System;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace BimlFlex.Data.Conventions
{
    public class DateTime2Convention : Convention
    {
        public DateTime2Convention()
        {
            Properties<DateTime>().Configure(c => c.HasColumnType("datetime2"));
        }
    }
}
