using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    public partial class SingleMenuPage : ContentPage
    {
#if FOREIGN_CODE // repeats the parameterless ctor in SingleMenuPage.2.xaml.cs
        public SingleMenuPage()
        {
            InitializeComponent();
        }
#endif

#if FOREIGN_CODE // pasted from another app: calls NavigationUtils and ProductCategory, which exist nowhere (CategoryTapGestureRecognizerTapped in SingleMenuPage.xaml.cs handles the tap)
        /// <summary>
        /// The cast assumes the tap's parameter is a ProductCategory, which the "." binding
        /// supplies from the card's binding context; any other context would throw here.
        /// </summary>
        async void CategoryTapGestureRecognizerTapped(object sender, System.EventArgs e)
        {
            // The menu is popped first so the products page is pushed onto the underlying stack
            // rather than on top of the modal.
            await Navigation.PopModalAsync();
            await NavigationUtils.NavigateToProductsInCategoryPage((ProductCategory)((TappedEventArgs)e).Parameter);
        }
#endif

        View CreateCategoryItemView()
        {
            var mainLabel = new Label
            {
                StyleId = "MainLabel",
                Margin = new Thickness(15, 0, 15, 0),
                BackgroundColor = Color.Transparent,
                FontFamily = FindFontFamily("AvenirMedium"),
                FontSize = 14,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            mainLabel.SetBinding(Label.TextProperty, "Name");

            var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // Binding to "." passes the card's whole category object as the parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            tapGestureRecognizer.Tapped += CategoryTapGestureRecognizerTapped;

            var card = new PancakeView
            {
                BackgroundColor = Color.FromRgb(248, 245, 242),
                CornerRadius = 18,
                HasShadow = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = mainLabel
            };
            card.GestureRecognizers.Add(tapGestureRecognizer);

            return card;
        }

        /// <summary>
        /// Looks in page resources first, then application resources; returns null when neither has
        /// the key, leaving the label's default font.
        /// </summary>
        string FindFontFamily(string key)
        {
            object value;
            if (Resources.TryGetValue(key, out value))
                return (string)value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value is OnPlatform<string> platformValue ? platformValue : (string)value;
            return null;
        }
    }
}
