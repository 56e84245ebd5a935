/*
 * Shows a slider widget as a carousel of images. The constructor stores the DTO, builds the XAML
 * controls, then sizes the carousel and binds its images. When needed, it also starts a timer that
 * moves to the next slide and wraps from the last slide back to the first. Tapping the current
 * image follows that image's link, if it has one.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.UI.Widgets;
using System;
using System.Timers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile.UI.Widgets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderWidgetContent : ContentView
    {
        private SliderWidgetDTO _sliderWidget;

        private Timer _autoSlideTimer;

        public SliderWidgetContent(SliderWidgetDTO sliderWidget)
        {
            _sliderWidget = sliderWidget;

            InitializeComponent();
            InitializeViewControls();
        }

        /// <summary>
        /// Initialize view controls.
        /// </summary>
        private void InitializeViewControls()
        {
            // Set the height.
            var height = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density - 20;
            // Screen width in device-independent units, minus 20, scaled by the widget's Height
            // over 600. For example, 1080 px at density 3 gives 360 - 20 = 340, and Height 300
            // gives 340 / 600 * 300 = 170.
            MainCarouselView.HeightRequest = height / 600 * _sliderWidget.Height;

            // Set the data source of the carousel.
            MainCarouselView.ItemsSource = _sliderWidget.Images;

            // Start the auto-slide (when needed).
            if (_sliderWidget.AutoStart && _sliderWidget.Images.Count > 1 && _autoSlideTimer == null)
            {
                // AutoDelay is the interval in milliseconds. The timer only starts with at least
                // two images, and the null check keeps it from being created twice.
                _autoSlideTimer = new Timer(_sliderWidget.AutoDelay);
                _autoSlideTimer.Elapsed += (sender, e) =>
                {
                    // Elapsed fires on a thread-pool thread, so the carousel position is changed
                    // on the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // With three images, position 2 wraps back to 0.
                        if (MainCarouselView.Position == _sliderWidget.Images.Count - 1)
                        {
                            MainCarouselView.Position = 0;
                        }
                        else
                        {
                            MainCarouselView.Position = MainCarouselView.Position + 1;
                        }
                    });
                };
                _autoSlideTimer.Start();
            }
        }

        /// <summary>
        /// Event handler after a picture is touched
        /// </summary>
        private void SliderImage_Tapped(object sender, EventArgs e)
        {
            // Guards against an empty list, since Position indexes Images directly.
            if (_sliderWidget.Images.Count > 0)
            {
                // Get the slider image.
                SliderWidgetImageDTO sliderImage = _sliderWidget.Images[MainCarouselView.Position];

                // Handle the link.
                if (sliderImage.Link != null)
                {
                    AppLinkHelper.Navigate(this, sliderImage.Link);
                }
            }
        }
    }
}
