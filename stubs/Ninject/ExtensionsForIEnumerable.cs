// Stands in for Ninject 3 (the dependency-injection container, not served by the package registry here):
// the one sequence helper ExcelConnector calls.
using System;
using System.Collections.Generic;

namespace Ninject.Infrastructure.Language
{
    public static class ExtensionsForIEnumerable
    {
        /// <summary>
        /// Runs the action on each element, at once.
        /// </summary>
        public static void Map<T>(this IEnumerable<T> series, Action<T> action)
        {
            foreach (T item in series)
            {
                action(item);
            }
        }
    }
}
