using System;
using Android.App;
using Xamarin.Forms;

namespace Magnet.Mobile.Droid.UI
{
    /// <summary>
    /// Alert dialogs over the current activity. They close only through their buttons, and a button's
    /// action, when given, runs after the dialog closes. Calls from other threads move to the UI thread.
    /// The forms with a parent activity show on it (the native screens), with no Forms.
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

        public void Show(object parent, string title, string message, string buttonTitle)
        {
            Show(parent, title, message, buttonTitle, null);
        }

        public void Show(object parent, string title, string message, string buttonTitle, Action dismiss)
        {
            // A Forms page as the parent (ShopService.ShowErrorMessage from a page) shows over the Forms activity.
            if (!(parent is Activity activity))
            {
                Show(title, message, buttonTitle, dismiss);
                return;
            }
            activity.RunOnUiThread(() =>
            {
                CreateBuilder(activity, title, message)
                    .SetPositiveButton(buttonTitle, (sender, e) => dismiss?.Invoke())
                    .Show();
            });
        }

        public void Confirm(object parent, string title, string message, string positiveButtonTitle, string negativeButtonTitle, Action dismissPositive, Action dismissNegative)
        {
            var activity = (Activity)parent;
            activity.RunOnUiThread(() =>
            {
                CreateBuilder(activity, title, message)
                    .SetPositiveButton(positiveButtonTitle, (sender, e) => dismissPositive?.Invoke())
                    .SetNegativeButton(negativeButtonTitle, (sender, e) => dismissNegative?.Invoke())
                    .Show();
            });
        }

        private static AlertDialog.Builder CreateBuilder(string title, string message)
        {
            return CreateBuilder(Forms.Context, title, message);
        }

        private static AlertDialog.Builder CreateBuilder(Android.Content.Context context, string title, string message)
        {
            return new AlertDialog.Builder(context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(false);
        }
    }
}
