using System;
using Android.App;
using Xamarin.Forms;

namespace Magnet.Mobile.Droid.UI
{
    /// <summary>
    /// Alert dialogs over the current activity. They close only through their buttons, and a button's
    /// action, when given, runs after the dialog closes. Calls from other threads move to the UI thread.
    /// </summary>
    public class MessageDialog : IMessageDialog
    {
        public void Show(string title, string message, string buttonTitle)
        {
            Show(title, message, buttonTitle, null);
        }

        public void Show(string title, string message, string buttonTitle, Action dismiss)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                CreateBuilder(title, message)
                    .SetPositiveButton(buttonTitle, (sender, e) => dismiss?.Invoke())
                    .Show();
            });
        }

        public void Confirm(string title, string message, string positiveButtonTitle, string negativeButtonTitle, Action dismissPositive, Action dismissNegative)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                CreateBuilder(title, message)
                    .SetPositiveButton(positiveButtonTitle, (sender, e) => dismissPositive?.Invoke())
                    .SetNegativeButton(negativeButtonTitle, (sender, e) => dismissNegative?.Invoke())
                    .Show();
            });
        }

        private static AlertDialog.Builder CreateBuilder(string title, string message)
        {
            return new AlertDialog.Builder(Forms.Context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false);
        }
    }
}
