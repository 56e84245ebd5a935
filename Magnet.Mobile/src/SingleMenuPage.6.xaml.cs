using Magnet.Mobile.Helpers;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Magnet.Mobile
{
	public partial class SingleMenuPage : ContentPage
	{
		private DataTemplate CreateInformationItemTemplate()
		{
            // The factory runs once per row, so each cell gets its own labels and image instead of
            // sharing views.
            return new DataTemplate(() =>
            {
                var iconLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, WidthRequest = 60, Margin = new Thickness(0,23,0,0), FontFamily = (string)FindStaticResource("FontAwesomeSolid"), FontSize = 20 };
                iconLabel.SetBinding(Label.TextProperty, "Icon");
                // Shrink 0 keeps the 60-wide icon column from collapsing when a long name fills
                // the row; the name grows into the leftover space and pushes the arrow to the
                // right edge.
                FlexLayout.SetShrink(iconLabel, 0f);

                var nameLabel = new Label { FontFamily = (string)FindStaticResource("AvenirMedium"), FontSize = 16, TextColor = Color.FromRgb(75, 75, 78), Margin = new Thickness(0,20,0,0) };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                FlexLayout.SetGrow(nameLabel, 1f);

                var arrowImage = new Image { Source = (ImageSource)new ImageResourceExtension { Source = "icarrow.png" }.ProvideValue(null), HeightRequest = 10, StyleClass = new List<string>{"arrowImage"}, Margin = new Thickness(20, 26, 20, 26), WidthRequest = 5 };

                View rootView =
                    new FlexLayout()
                {

                    AlignItems = FlexAlignItems.Stretch,
                    BackgroundColor = Color.White,
                    Children = {
                        iconLabel,
                        nameLabel,
                        arrowImage
                    }
                };
                return new ViewCell { View = rootView };
            });
        }

#if FOREIGN_CODE // repeats FindStaticResource in SingleMenuPage.4.xaml.cs
        /// <summary>
        /// Looks in the page's own resources first, then falls back to the application's. The
        /// fallback indexer throws if the key is in neither dictionary, so every font key used here
        /// must be defined in one of them.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
#endif
    }
}
