using Android.App;
using Xamarin.Forms;

namespace Magnet.Mobile.Droid.UI
{
    /// <summary>
    /// A progress dialog over the current activity that the user cannot cancel. One is shown at a time;
    /// showing again replaces it. Calls from other threads move to the UI thread.
    /// </summary>
    public class WaitingDialog : IWaitingDialog
    {
        private ProgressDialog _progressDialog;

        public void Show(object parentView)
        {
            Show(parentView, null);
        }

        public void Show(object parentView, string text)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _progressDialog?.Dismiss();
                _progressDialog = new ProgressDialog(Forms.Context);
                _progressDialog.SetMessage(text);
                _progressDialog.SetCancelable(false);
                _progressDialog.Show();
            });
        }

        public void Hide()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _progressDialog?.Dismiss();
                _progressDialog = null;
            });
        }
    }
}
