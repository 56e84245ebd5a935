using Magnet.Mobile.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    public partial class SingleMenuPage : ContentPage
    {
        /// <summary>
        /// Builds the row template for the product menu list; each row binds to an item exposing
        /// Name and Description.
        /// </summary>
        private DataTemplate CreateMenuItemTemplate()
        {
            // The factory runs once per realized row, so every row gets its own layout and labels
            // rather than sharing instances.
            return new DataTemplate(() =>
            {
                var itemLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HeightRequest = 70d,
                    Background = new SolidColorBrush(Color.FromHex("#f8f5f2")),
                    Spacing = 5d,
                    Padding = new Thickness(15d, 10d, 15d, 10d)
                };

                var nameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    FontFamily = (string)FindStaticResource("AvenirHeavy"),
                    FontSize = 18d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                itemLayout.Children.Add(nameLabel);

                var descriptionLabel = new Label
                {
                    FontFamily = (string)FindStaticResource("AvenirRoman"),
                    FontSize = 12d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.Black,
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    MaxLines = 2,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // Visibility is driven by the converter, so a row without a description shows only
                // the name instead of an empty line.
                descriptionLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("Description", converter: (IValueConverter)FindStaticResource("NullToBoolConverter")));
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                itemLayout.Children.Add(descriptionLabel);

                return itemLayout;
            });
        }

#if FOREIGN_CODE // repeats FindStaticResource in SingleMenuPage.4.xaml.cs
        /// <summary>
        /// Page resources take precedence over application resources; returns null when neither
        /// holds the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
#endif
    }
}
