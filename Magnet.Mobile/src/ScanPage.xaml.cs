/*
 * Shows a barcode scanner that raises ScanCompleted with the first non-blank decoded text and then
 * pops itself off the navigation stack. Each time the page appears, scanning restarts with
 * autofocus. Results are handled on the main thread, where a one-shot flag makes later results be
 * ignored.
 */
using System;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
namespace Magnet.Mobile
{
    public partial class ScanPage : ZXingScannerPage
    {
        /// <summary>
        /// Set on the first accepted result and never cleared, so one page instance reports at most
        /// one scan.
        /// </summary>
        private bool _stopScan;

        public event EventHandler<string> ScanCompleted;

        public ScanPage() : base()
        {
            InitializeComponent();
            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.SCAN);
            NavigationPage.SetHasBackButton(this, false);
            ToolbarItem btnCancel = new ToolbarItem { Text = Lang.Get(LangKey.CANCEL) };
            // Cancel leaves the page without raising ScanCompleted.
            btnCancel.Clicked += (sender, e) => Navigation.PopAsync();
            ToolbarItems.Add(btnCancel);

            OnScanResult += HandleOnScanResult;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AutoFocus();
            IsScanning = true;
        }

        public void FireScanCompleted(string text)
        {
            ScanCompleted?.Invoke(this, text);
            Navigation.PopAsync();
        }

        public void HandleOnScanResult(ZXing.Result result)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (result != null && !string.IsNullOrWhiteSpace(result.Text) && !_stopScan)
                {
                    _stopScan = true;
                    FireScanCompleted(result.Text);
                }
            });
        }
    }
}
