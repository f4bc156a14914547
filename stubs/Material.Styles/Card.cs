// Stand-in for Material.Styles.Card (Material.Avalonia is not served): a content control drawn on the
// MaterialDesignCardBackground brush with rounded corners.
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml.MarkupExtensions;

namespace Material.Styles
{
    public class Card : ContentControl
    {
        public Card()
        {
            Padding = new Thickness(16);
            CornerRadius = new CornerRadius(4);
            this[!BackgroundProperty] = new DynamicResourceExtension("MaterialDesignCardBackground");
        }

        protected override Type StyleKeyOverride => typeof(ContentControl);
    }
}
