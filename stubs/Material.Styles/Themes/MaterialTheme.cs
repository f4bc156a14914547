// Stand-in for Material.Styles.Themes.MaterialTheme (Material.Avalonia is not served). It keeps the
// three settings App.axaml gives and offers the matching Material brushes as resources; the look
// itself comes from the Fluent theme.
using Avalonia;
using Avalonia.Media;
using Avalonia.Styling;

namespace Material.Styles.Themes
{
    public class MaterialTheme : global::Avalonia.Styling.Styles
    {
        private string baseTheme;
        private string primaryColor;
        private string secondaryColor;

        /// <summary>
        /// "Dark" or "Light": picks the paper and card background brushes.
        /// </summary>
        public string BaseTheme
        {
            get => baseTheme;
            set
            {
                baseTheme = value;
                var dark = value == "Dark";
                Resources["MaterialDesignPaper"] = new SolidColorBrush(dark ? Color.Parse("#303030") : Color.Parse("#FAFAFA"));
                Resources["MaterialDesignCardBackground"] = new SolidColorBrush(dark ? Color.Parse("#424242") : Colors.White);
            }
        }

        /// <summary>
        /// A colour name or #hex value for the primary brush.
        /// </summary>
        public string PrimaryColor
        {
            get => primaryColor;
            set
            {
                primaryColor = value;
                Resources["PrimaryHueMidBrush"] = new SolidColorBrush(Color.Parse(value));
            }
        }

        /// <summary>
        /// A colour name or #hex value for the secondary brush.
        /// </summary>
        public string SecondaryColor
        {
            get => secondaryColor;
            set
            {
                secondaryColor = value;
                Resources["SecondaryHueMidBrush"] = new SolidColorBrush(Color.Parse(value));
            }
        }
    }
}
