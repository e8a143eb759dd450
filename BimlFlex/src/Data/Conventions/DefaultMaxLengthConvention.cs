/*
 * Gives every property of type T the maximum length passed in. A property that carries
 * MaxLengthAttribute is skipped, so its own length still applies.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Reflection;

namespace BimlFlex.Data.Conventions
{
    public class DefaultMaxLengthConvention<T> : Convention
    {
        public DefaultMaxLengthConvention(int maxLength)
        {
            Properties<T>().Where(
                                     x => !Attribute.IsDefined(
                                              x, typeof(MaxLengthAttribute)))
                            .Configure(c => c.HasMaxLength(maxLength));
        }
    }
}
