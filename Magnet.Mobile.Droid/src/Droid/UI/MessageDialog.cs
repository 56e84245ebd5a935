using System;
using Android.App;
using Xamarin.Forms;

namespace Magnet.Mobile.Droid.UI
{
    /// <summary>
    /// Alert dialogs over the current activity. They close only through their buttons, and a button's
    /// action, when given, runs after the dialog closes. Calls from other threads move to the UI thread.
    /// A parent activity (a native screen's) shows the dialog on it, with no Forms.
    /// </summary>
    public class MessageDialog : IMessageDialog
    {
        public void Show(string title, string message, string buttonTitle)
        {
            Show(title, message, buttonTitle, null);
        }

        public void Show(string title, string message, string buttonTitle, Action dismiss)
        {
            Show(null, title, message, buttonTitle, dismiss);
        }

        public void Confirm(string title, string message, string positiveButtonTitle, string negativeButtonTitle, Action dismissPositive, Action dismissNegative)
        {
            Confirm(null, title, message, positiveButtonTitle, negativeButtonTitle, dismissPositive, dismissNegative);
        }

        public void Show(object parent, string title, string message, string buttonTitle)
        {
            Show(parent, title, message, buttonTitle, null);
        }

        public void Show(object parent, string title, string message, string buttonTitle, Action dismiss)
        {
            var activity = parent as Activity;
            RunOnMainThread(activity, () =>
            {
                CreateBuilder(activity, title, message)
                    .SetPositiveButton(buttonTitle, (sender, e) => dismiss?.Invoke())
                    .Show();
            });
        }

        public void Confirm(object parent, string title, string message, string positiveButtonTitle, string negativeButtonTitle, Action dismissPositive, Action dismissNegative)
        {
            var activity = parent as Activity;
            RunOnMainThread(activity, () =>
            {
                CreateBuilder(activity, title, message)
                    .SetPositiveButton(positiveButtonTitle, (sender, e) => dismissPositive?.Invoke())
                    .SetNegativeButton(negativeButtonTitle, (sender, e) => dismissNegative?.Invoke())
                    .Show();
            });
        }

        /// <summary>
        /// A native screen's activity runs it on its UI thread; without one (a Forms page, or no parent)
        /// Forms does.
        /// </summary>
        private static void RunOnMainThread(Activity activity, Action action)
        {
            if (activity != null)
                activity.RunOnUiThread(action);
            else
                Device.BeginInvokeOnMainThread(action);
        }

        private static AlertDialog.Builder CreateBuilder(Activity activity, string title, string message)
        {
            return new AlertDialog.Builder(activity ?? Forms.Context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false);
        }
    }
}
