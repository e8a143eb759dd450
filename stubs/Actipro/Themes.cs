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
        public static bool AreNativeThemesEnabled { get; set; }

        public static string CurrentTheme { get; set; }

        public static void BeginUpdate() { }

        public static void EndUpdate() { }
    }

    public static class ThemesMetroThemeCatalog
    {
        public static void Register() { }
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
