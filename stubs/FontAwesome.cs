// Stand-in for FontAwesome.WPF (an icon font, not served by any package registry): the icon font is art,
// so the controls show the icon's name as plain text. Only the members the program calls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.fontawesome.io/icons/", "FontAwesome.WPF")]

namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon
    {
        None,
        BookmarkOutline,
        CheckCircle,
        DotCircleOutline,
        ExclamationCircle,
        MinusCircle
    }

    /// <summary>A text element showing its icon (here: the icon's name).</summary>
    public class FontAwesome : TextBlock
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(FontAwesomeIcon), typeof(FontAwesome),
            new PropertyMetadata(FontAwesomeIcon.None, (d, e) => ((TextBlock)d).Text = e.NewValue.ToString()));

        public FontAwesomeIcon Icon
        {
            get { return (FontAwesomeIcon)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
    }

    /// <summary>An image of its icon (here: the icon's name).</summary>
    public class ImageAwesome : FontAwesome
    {
    }
}
