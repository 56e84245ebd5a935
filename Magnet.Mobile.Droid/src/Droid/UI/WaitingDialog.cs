using System;
using Android.App;
using Xamarin.Forms;

namespace Magnet.Mobile.Droid.UI
{
    /// <summary>
    /// A progress dialog over the current activity that the user cannot cancel. One is shown at a time;
    /// showing again replaces it. Calls from other threads move to the UI thread. A native screen passes
    /// its activity as the parent and the dialog shows on it; a Forms page's shows over the Forms activity.
    /// </summary>
    public class WaitingDialog : IWaitingDialog
    {
        private ProgressDialog _progressDialog;
        private Activity _activity;

        public void Show(object parentView)
        {
            Show(parentView, null);
        }

        public void Show(object parentView, string text)
        {
            _activity = parentView as Activity;
            var context = _activity ?? Forms.Context;
            RunOnMainThread(() =>
            {
                _progressDialog?.Dismiss();
                _progressDialog = new ProgressDialog(context);
                _progressDialog.SetMessage(text);
                _progressDialog.SetCancelable(false);
                _progressDialog.Show();
            });
        }

        public void Hide()
        {
            RunOnMainThread(() =>
            {
                _progressDialog?.Dismiss();
                _progressDialog = null;
            });
        }

        private void RunOnMainThread(Action action)
        {
            if (_activity != null)
                _activity.RunOnUiThread(action);
            else
                Device.BeginInvokeOnMainThread(action);
        }
    }
}
