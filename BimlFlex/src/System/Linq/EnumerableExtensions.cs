/*
 * Adds conversions from sequences to AssociativeArray and to a separator-joined string.
 */
using System.Collections.Generic;

namespace System.Linq
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Uses Add, so a duplicate key throws ArgumentException and a null key throws
        /// ArgumentNullException; the exception propagates and no result is returned.
        /// </summary>
        public static AssociativeArray<TSource> ToAssociativeArray<TSource>(this IEnumerable<TSource> source, Func<TSource, string> keySelector)
        {
            var result = new AssociativeArray<TSource>();
            foreach (var item in source)
                result.Add(keySelector(item), item);
            return result;
        }

        public static AssociativeArray<TElement> ToAssociativeArray<TSource, TElement>(this IEnumerable<TSource> source, Func<TSource, string> keySelector, Func<TSource, TElement> elementSelector)
        {
            var result = new AssociativeArray<TElement>();
            foreach (var item in source)
                result.Add(keySelector(item), elementSelector(item));
            return result;
        }

        /// <summary>
        /// Joins each element's text with the separator, so [1, 2, 3] with ", " gives "1, 2, 3". It
        /// does not clash with object.ToString, which takes no argument.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> source, string separator)
        {
            return string.Join(separator, source);
        }
    }
}
