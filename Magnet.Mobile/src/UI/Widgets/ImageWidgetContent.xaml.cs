/*
 * Shows an image widget whose height is scaled from the screen width. It loads the picture from
 * the widget's URL and navigates to the widget's link on tap.
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile.UI.Widgets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageWidgetContent : ContentView
    {
        private ImageWidgetDTO _widget;

        public ImageWidgetContent(ImageWidgetDTO imageWidget)
        {
            _widget = imageWidget;

            InitializeComponent();
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            // The width in device-independent units, minus 20, is divided by 600 and multiplied by
            // the widget height. For example, 1080 px at density 3 with a height of 300 gives (360
            // - 20) / 600 * 300 = 170.
            var yeniHeight = ((DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density - 20) / 600) * _widget.Height;
            MainPancakeView.HeightRequest = yeniHeight;

            MainImage.Source = ImageSource.FromUri(new Uri(_widget.ImageUrl));

            MainPancakeView.GestureRecognizers.Add(
            new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // Without a link, a tap does nothing.
                    if (_widget.Link != null)
                    {
                        AppLinkHelper.Navigate(this, _widget.Link);
                    }
                }),
            }
);
        }
    }
}
