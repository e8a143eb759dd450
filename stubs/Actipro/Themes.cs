// Stand-in for ActiproSoftware.Windows.Themes and ActiproSoftware.Windows.Extensions (theme
// library of the WPF dialogs): the theme manager keeps the chosen theme name.
namespace ActiproSoftware.Windows.Themes
{
    public enum ThemeName
    {
        MetroLight,
    }

    public static class ThemeManager
    {
        private static int _updateDepth;

        public static bool AreNativeThemesEnabled { get; set; }

        public static string CurrentTheme { get; set; }

        public static bool IsUpdating => _updateDepth > 0;

        public static void BeginUpdate() => _updateDepth++;

        public static void EndUpdate() => _updateDepth--;
    }

    public static class ThemesMetroThemeCatalog
    {
        public static bool IsRegistered { get; private set; }

        public static void Register() => IsRegistered = true;
    }
}

namespace ActiproSoftware.Windows.Extensions
{
    using System.Collections.Generic;

    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items) collection.Add(item);
        }
    }
}
