// Stand-in for Material.Avalonia's LocateMaterialTheme extension (Material.Avalonia is not served).
using System.Linq;
using Avalonia;
using Avalonia.Styling;

namespace Material.Styles.Themes
{
    public static class MaterialThemeExtensions
    {
        /// <summary>
        /// The first theme of type T among the application's styles, or null when it has none.
        /// </summary>
        public static T LocateMaterialTheme<T>(this Application application) where T : class, IStyle
        {
            return application.Styles.OfType<T>().FirstOrDefault();
        }
    }
}
