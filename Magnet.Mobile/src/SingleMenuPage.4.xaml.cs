using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace Magnet.Mobile
{
    public partial class SingleMenuPage : ContentPage
    {
        #region inner classes

#if FOREIGN_CODE // pasted from another app: reads Menu.Localization, which exists nowhere
        struct MenuCheckBoxModB
        {
            public string Localization { get; }
            public Menu Menu { get; }

            /// <summary>
            /// isCheck is accepted but not stored.
            /// </summary>
            public MenuCheckBoxModB(Menu menu, bool isCheck)
            {
                this.Localization = menu.Localization;
                this.Menu = menu;
            }
        }
#endif

        struct LightIngredientInfo
        {
            public string Name { get; }

            public LightIngredientInfo(string name)
            {
                this.Name = name;
            }
        }
        #endregion

        private DataTemplate CreateIngredientTemplate()
        {
            return new DataTemplate(() =>
            {
                // The binding path "." passes the whole item to the converter, which must turn it
                // into the chip's label text.
                var mainLabel = new Label
                {
                    StyleId = "MainLabel",
                    Padding = new Thickness(10, 0, 10, 0),
                    BackgroundColor = Color.Transparent,
                    FontFamily = (string)FindStaticResource("AvenirMedium"),
                    FontSize = 10,
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The casts on FindStaticResource results throw if a key resolves to a value of
                // another type; a missing key yields null instead.
                mainLabel.SetBinding(Label.TextProperty,
                    new Binding(".", converter: (IValueConverter)FindStaticResource("IngredientInfoLocalizationConverter")));

                var chip = new PancakeView
                {
                    BackgroundColor = Color.FromRgb(248, 245, 242),
                    CornerRadius = new CornerRadius(15),
                    HasShadow = false,
                    Content = mainLabel
                };

                // The transparent outer view carries the fixed 24 height and the right and bottom
                // spacing between chips, so the rounded inner chip fills it edge to edge.
                return new PancakeView
                {
                    BackgroundColor = Color.Transparent,
                    HeightRequest = 24,
                    Margin = new Thickness(0, 0, 5, 4),
                    HasShadow = false,
                    Content = chip
                };
            });
        }

        /// <summary>
        /// Looks up the page's own resources first, then the application's, so a page-level entry
        /// overrides an app-wide one with the same key. Returns null when neither has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value is OnPlatform<string> platformValue ? (string)platformValue : value;
            return null;
        }
    }
}
