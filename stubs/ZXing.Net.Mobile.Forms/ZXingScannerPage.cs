// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerPage: a camera page that reports each code it
// reads. The device is the camera: its `scan TEXT` command calls RaiseScanResult with the code.
using System;
using Xamarin.Forms;
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public event Action<Result> OnScanResult;

        public bool IsScanning { get; set; }

        /// <summary>Focuses the camera; the device's camera is always in focus.</summary>
        public void AutoFocus()
        {
        }

        public void RaiseScanResult(Result result)
        {
            OnScanResult?.Invoke(result);
        }
    }
}
