using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Forms;
using Magnet.Mobile.UI;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Thickness = Xamarin.Forms.Thickness;
using TimeSpan = System.TimeSpan;

namespace Magnet.Mobile
{
    public partial class SingleMenuPage : ContentPage
    {
   
#if FOREIGN_CODE // pasted from another app: uses ProductListModel and Fody's PropertyChanged, which exist nowhere (the list groups are MenuGroupDTO)
        /// <summary>
        /// One group of the grouped menu list, with CategoryName as the group key.
        /// </summary>
        [PropertyChanged.AddINotifyPropertyChangedInterface]
        public class SingleMenuCategoryList: List<ProductListModel>
        {
          public string CategoryName { get; set; }
        }
#endif
        #region Design Controls  

        private SingleMenuPage SingleMenuPageContentPage;
        private DataTemplate ProductListDataTemplate;
        private CollectionView MenuCollectionView;
        private LinearItemsLayout MainLinearItemsLayout;
        private ListView InformationListView;
        private StackLayout TopStackLayout;
        private PancakeView MainPancakeView;
        private Label LocationNameLabel;
        private Label LocationAddressLabel;
        private Frame OrderMethodFrame;
        private Label OrderMethodLabel;
        private Label WorkingHoursLabel;
        private PancakeView SearchFrame;
        private StackLayout SearchLayout;
        private Entry SearchEntry;
        private Image ClearSearchTextImage;
        private Frame SearchTextFrame;
        private Label SearchTextLabel;
        private ScrollView CategoryListScrollView;
        private StackLayout CategoryListStackLayout;

        #endregion
#if FOREIGN_CODE // pasted from another app: reads CurrentState.MasterBasket, which exists nowhere (the cart toolbar item shows the count)
        /// <summary>
        /// Basket count as text for the counter badge.
        /// </summary>
        public string BasketIconText
        {
            get
            {
               // A null TotalQuantity makes the "> 0" comparison false, so null, zero and negative
               // counts all show "0".
               return ((CurrentState.MasterBasket.TotalQuantity > 0 && CurrentState.MasterBasket.TotalQuantity !=null) ? CurrentState.MasterBasket.TotalQuantity.ToString() : "0");
            }

        }
#endif

        public SingleMenuPage()
        {
            InitializeComponent();
        }
     
        #region Methods

        /// <summary>
        /// Builds the whole page in code. All three views share one grid cell, and later children
        /// draw on top, so the top panel overlays the menu and information lists. The information
        /// list starts hidden. Handlers that need Resources, such as converters, depend on the
        /// dictionary assigned first.
        /// </summary>
        private void InitializeComponent()
        {
            SingleMenuPageContentPage = this;

            Resources = new ResourceDictionary
            {
                { "NullToBoolConverter", new NullToBoolConverter() },
                { "ProductListToImageConverter", new ProductListToImageConverter() },
                { "ProductListHeightConverter", new ProductListHeightConverter() },
                { "DayOfWeekToNameConverter", new DayOfWeekToNameConverter() },
                { "WorkingHourToTextConverter", new WorkingHourToTextConverter() },
                { "StringNullOrEmptyBoolConverter", new StringNullOrEmptyBoolConverter() },
                { "PriceToStringConverter", new PriceToStringConverter() },
                { "IngredientInfoLocalizationConverter", new IngredientInfoLocalizationConverter() }
            };

            ProductListDataTemplate = new DataTemplate(new en { parentValues = new object[] { this }, root = this }.LoadDataTemplate);
            Resources.Add("ProductListDataTemplate", ProductListDataTemplate);

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            MainLinearItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical);

            MenuCollectionView = new CollectionView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsGrouped = true,
                SelectionMode = SelectionMode.Single,
                ItemsLayout = MainLinearItemsLayout,
                ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems,
                GroupHeaderTemplate = CreateMenuItemTemplate()
            };
            mainGrid.Children.Add(MenuCollectionView);

            InformationListView = new ListView
            {
                BackgroundColor = Color.Transparent,
                Footer = "",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                RowHeight = 62,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = CreateInformationItemTemplate()
            };
            mainGrid.Children.Add(InformationListView);

            TopStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            LocationNameLabel = new Label
            {
                Margin = new Thickness(0, 0, 10, 5),
                FontFamily = (OnPlatform<string>)Application.Current.Resources["AvenirHeavy"],
                FontSize = 18,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "Semt",
                TextColor = Color.Black
            };

            var informationLabel = new Label
            {
                Padding = new Thickness(20, 5, 5, 5),
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"],
                FontSize = 14,
                Text = "\uF129"
            };
            var informationTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            informationTapGestureRecognizer.Tapped += InformationTapGestureRecognizerTapped;
            informationLabel.GestureRecognizers.Add(informationTapGestureRecognizer);

            var locationNameLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { LocationNameLabel, informationLabel }
            };

            LocationAddressLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 5),
                FontFamily = (OnPlatform<string>)Application.Current.Resources["AvenirRoman"],
                FontSize = 12,
                Text = "Cadde No: 123/75 Semt"
            };

            var locationFlexLayout = new FlexLayout
            {
                AlignItems = FlexAlignItems.Stretch,
                Direction = FlexDirection.Column,
                Children = { locationNameLayout, LocationAddressLabel }
            };

            OrderMethodLabel = new Label
            {
                FontFamily = (OnPlatform<string>)Application.Current.Resources["AvenirRoman"],
                FontSize = 12,
                Text = "Sipariş Yöntemi",
                TextColor = Color.White
            };

            OrderMethodFrame = new Frame
            {
                Padding = new Thickness(4),
                BackgroundColor = Color.Red,
                CornerRadius = 5,
                HasShadow = false,
                Content = OrderMethodLabel
            };

            WorkingHoursLabel = new Label
            {
                Margin = new Thickness(10, 5, 10, 0),
                FontFamily = (OnPlatform<string>)Application.Current.Resources["AvenirRoman"],
                FontSize = 12,
                Text = "00:00 - 24:00"
            };

            var orderFlexLayout = new FlexLayout
            {
                AlignItems = FlexAlignItems.Stretch,
                Children = { OrderMethodFrame, WorkingHoursLabel }
            };

            var locationLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Vertical,
                Children = { locationFlexLayout, orderFlexLayout }
            };

            MainPancakeView = new PancakeView
            {
                Margin = new Thickness(10, 10, 10, 0),
                Padding = new Thickness(15),
                BackgroundColor = Color.White,
                BorderColor = Color.FromHex("#F5F5F5"),
                BorderThickness = 3,
                HasShadow = true,
                CornerRadius = new CornerRadius(10),
                Shadow = new DropShadow { Color = Color.Black, Offset = new Point(3, 3) },
                Content = locationLayout
            };
            TopStackLayout.Children.Add(MainPancakeView);

            SearchEntry = new Entry
            {
                FontFamily = (OnPlatform<string>)Application.Current.Resources["AvenirMedium"],
                FontSize = 14,
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                PlaceholderColor = Color.Gray,
                TextColor = Color.FromHex("#4B4B4E")
            };

            ClearSearchTextImage = new Image
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.Center,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 20
            };
            var clearSearchTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            clearSearchTapGestureRecognizer.Tapped += ClearSearchTextImageTapped;
            ClearSearchTextImage.GestureRecognizers.Add(clearSearchTapGestureRecognizer);

            var clearSearchLayout = new StackLayout
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                WidthRequest = 40,
                Children = { ClearSearchTextImage }
            };

            SearchTextLabel = new Label
            {
                Margin = new Thickness(0),
                Padding = new Thickness(10, 0, 10, 0),
                FontFamily = (OnPlatform<string>)Application.Current.Resources["AvenirMedium"],
                FontSize = 13,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                WidthRequest = 75
            };

            SearchTextFrame = new Frame
            {
                Margin = new Thickness(0, 0, 0, 0),
                Padding = new Thickness(0),
                BackgroundColor = Color.FromHex("#007BFF"),
                CornerRadius = 12,
                HasShadow = false,
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = SearchTextLabel
            };
            var searchTextTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            searchTextTapGestureRecognizer.Tapped += SearcTextFrameTapped;
            SearchTextFrame.GestureRecognizers.Add(searchTextTapGestureRecognizer);

            SearchLayout = new StackLayout
            {
                Margin = new Thickness(10, 0, 10, 0),
                Padding = new Thickness(0),
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children = { SearchEntry, clearSearchLayout, SearchTextFrame }
            };

            SearchFrame = new PancakeView
            {
                Margin = new Thickness(10, 10, 10, 10),
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                BorderColor = Color.FromHex("#F5F5F5"),
                BorderThickness = 3,
                HasShadow = true,
                CornerRadius = new CornerRadius(10),
                Shadow = new DropShadow { Color = Color.Black, Offset = new Point(3, 3) },
                Content = SearchLayout
            };
            TopStackLayout.Children.Add(SearchFrame);

            CategoryListStackLayout = new StackLayout
            {
                Padding = new Thickness(2, 2, 2, 2),
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            BindableLayout.SetItemTemplate(CategoryListStackLayout, new DataTemplate(CreateCategoryItemView));

            CategoryListScrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Orientation = ScrollOrientation.Horizontal,
                Content = CategoryListStackLayout
            };
            TopStackLayout.Children.Add(CategoryListScrollView);

            mainGrid.Children.Add(TopStackLayout);

            Content = mainGrid;
        }

        #endregion
    }
}
