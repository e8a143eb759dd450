/*
 * Walks object graphs lazily and rebuilds trees from flat lists. The Traverse overloads use an
 * explicit stack for a depth-first walk that yields each node before its children, so deep trees
 * need no call-stack recursion. The RecursiveJoin overloads all funnel into the last one. It
 * copies the source once, indexes elements by their own key and groups them by their parent key,
 * then takes as roots the elements whose parent key matches no element. For each element it passes
 * the element, its sibling index, its depth and its lazily built child results to a
 * caller-supplied result selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Converter
{
    public static class LinqRecursiveHelper 
    {
        /// <summary>
        /// Follows a single-link chain. Each step yields the current node and pushes whatever the
        /// selector returns, and the walk ends at the first null, so a null start yields nothing.
        /// </summary>
        public static IEnumerable<T> Traverse<T>(this T item, Func<T, T> childSelector) {
            var stack = new Stack<T>(new[] {item});
            while (stack.Any()) {
                var next = stack.Pop();
                if (next != null) {
                    yield return next;
                    stack.Push(childSelector(next));
                }
            }
        }

        /// <summary>
        /// Pre-order walk of the tree rooted at item. Children are pushed in the order the selector
        /// returns them, so the last child is popped and visited first: for root R with children
        /// [A, B] the output is R, then B and its subtree, then A.
        /// </summary>
        public static IEnumerable<T> Traverse<T>(this T item, Func<T, IEnumerable<T>> childSelector) {
            var stack = new Stack<T>(new[] {item});
            while (stack.Any()) {
                var next = stack.Pop();
                yield return next;
                foreach (var child in childSelector(next))
                    stack.Push(child);
            }
        }

        /// <summary>
        /// Same walk over a forest. The Stack constructor pushes the items in order, so the last
        /// top-level item is visited first.
        /// </summary>
        public static IEnumerable<T> Traverse<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> childSelector) {
            var stack = new Stack<T>(items);
            while (stack.Any()) {
                var next = stack.Pop();
                yield return next;
                foreach (var child in childSelector(next))
                    stack.Push(child);
            }
        }

        public static IEnumerable<TResult> RecursiveJoin<TSource, TKey, TResult>(this IEnumerable<TSource> source,
                                                                                 Func<TSource, TKey> parentKeySelector,
                                                                                 Func<TSource, TKey> childKeySelector,
                                                                                 Func<TSource, IEnumerable<TResult>, TResult> resultSelector) {
            // Orders keys with the default comparer, so TKey must be comparable that way.
            return RecursiveJoin(source, parentKeySelector, childKeySelector, resultSelector, Comparer<TKey>.Default);
        }

        public static IEnumerable<TResult> RecursiveJoin<TSource, TKey, TResult>(this IEnumerable<TSource> source,
                                                                                 Func<TSource, TKey> parentKeySelector,
                                                                                 Func<TSource, TKey> childKeySelector,
                                                                                 Func<TSource, int, IEnumerable<TResult>, TResult> resultSelector) {
            // The full overload calls the selector as (element, index, depth, children); the int
            // passed on is the depth.
            return RecursiveJoin<TSource, TKey, TResult>(source, parentKeySelector, childKeySelector, (element, index, depth, children) => resultSelector(element, depth, children));
        }

        public static IEnumerable<TResult> RecursiveJoin<TSource, TKey, TResult>(this IEnumerable<TSource> source,
                                                                                 Func<TSource, TKey> parentKeySelector,
                                                                                 Func<TSource, TKey> childKeySelector,
                                                                                 Func<TSource, IEnumerable<TResult>, TResult> resultSelector,
                                                                                 IComparer<TKey> comparer) {
            // Drops index and depth so the simpler selector sees only the element and its child
            // results.
            return RecursiveJoin<TSource, TKey, TResult>(source, parentKeySelector, childKeySelector, (element, index, depth, children) => resultSelector(element, children), comparer);
        }

        public static IEnumerable<TResult> RecursiveJoin<TSource, TKey, TResult>(this IEnumerable<TSource> source,
                                                                                 Func<TSource, TKey> parentKeySelector,
                                                                                 Func<TSource, TKey> childKeySelector,
                                                                                 Func<TSource, int, IEnumerable<TResult>, TResult> resultSelector,
                                                                                 IComparer<TKey> comparer) {
            return RecursiveJoin<TSource, TKey, TResult>(source, parentKeySelector, childKeySelector, (element, index, depth, children) => resultSelector(element, depth, children), comparer);
        }

        public static IEnumerable<TResult> RecursiveJoin<TSource, TKey, TResult>(this IEnumerable<TSource> source,
                                                                                 Func<TSource, TKey> parentKeySelector,
                                                                                 Func<TSource, TKey> childKeySelector,
                                                                                 Func<TSource, int, int, IEnumerable<TResult>, TResult> resultSelector) {
            return RecursiveJoin(source, parentKeySelector, childKeySelector, resultSelector, Comparer<TKey>.Default);
        }

        /// <summary>
        /// parentKeySelector returns an element's own key and childKeySelector returns the key of
        /// its parent. Neither may return null, because SortedDictionary rejects null keys.
        /// Example: A(key 1, parent 0), B(2, 1) and C(3, 1) give roots [A], with A at index 0 and
        /// depth 0; A's children are B at index 0 and C at index 1, both at depth 1.
        /// </summary>
        public static IEnumerable<TResult> RecursiveJoin<TSource, TKey, TResult>(this IEnumerable<TSource> source, Func<TSource, TKey> parentKeySelector,
                                                                                 Func<TSource, TKey> childKeySelector,
                                                                                 Func<TSource, int, int, IEnumerable<TResult>, TResult> resultSelector,
                                                                                 IComparer<TKey> comparer) {
            source = new LinkedList<TSource>(source); // Do not enumerate multiple times.
            var parents = new SortedDictionary<TKey, TSource>(comparer); // Keep all parents.
            var children = new SortedDictionary<TKey, LinkedList<TSource>>(comparer); // Store all children.
            foreach (var element in source) {
                // If two elements share an own key, the later one overwrites the earlier here;
                // this map is only used to test whether a key exists, so no children are lost.
                parents[parentKeySelector(element)] = element;
                LinkedList<TSource> group;
                var key = childKeySelector(element);
                if (!children.TryGetValue(key, out group))
                    children[key] = group = new LinkedList<TSource>();
                // Groups keep source order, which becomes the sibling index passed to the
                // selector.
                group.AddLast(element);
            }

            // Assigned null first so the lambda below can call itself through this variable.
            Func<TSource, int, IEnumerable<TResult>> childSelector = null;
            childSelector = (parent, depth) => {
                LinkedList<TSource> group;
                // Select is deferred, so a child's own children are looked up only when the caller
                // enumerates them; depth grows by one per level.
                return children.TryGetValue(parentKeySelector(parent), out group)
                           ? group.Select((child, index) => resultSelector(child, index, depth, childSelector(child, depth + 1)))
                           : Enumerable.Empty<TResult>();
            };
            // Elements caught only in cycles always have a matching parent, so none of them
            // becomes a root and they do not appear in the output.
            return source.Where(element => !parents.ContainsKey(childKeySelector(element))).Select((element, index) => resultSelector(element, index, 0, childSelector(element, 1)));
            // Start with parents not listed in child keys.
        }
    }
}
