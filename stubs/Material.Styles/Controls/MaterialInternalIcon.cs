// Stand-in for Material.Styles.Controls.MaterialInternalIcon (Material.Avalonia is not served): a path
// icon chosen by Kind. The art is missing, so every kind is a blank placeholder (no geometry).
using System;
using Avalonia;
using Avalonia.Controls;

namespace Material.Styles.Controls
{
    public class MaterialInternalIcon : PathIcon
    {
        public static readonly StyledProperty<string> KindProperty =
            AvaloniaProperty.Register<MaterialInternalIcon, string>(nameof(Kind));

        public string Kind
        {
            get => GetValue(KindProperty);
            set => SetValue(KindProperty, value);
        }

        protected override Type StyleKeyOverride => typeof(PathIcon);
    }
}
