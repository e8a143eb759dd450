/*
 * Marks a single property with a numeric precision and scale, each held as a byte and so limited
 * to 0 through 255, given to the constructor in that order.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;
using BimlFlex.Data;

namespace System.ComponentModel.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PrecisionAttribute : Attribute
    {
        public byte Precision { get; set; }
        public byte Scale { get; set; }

        public PrecisionAttribute(byte precision, byte scale)
        {
            this.Precision = precision;
            this.Scale = scale;
        }
    }
}
