// Stand-in for Rg.Plugins.Popup's PopupNavigation and its INavigation extensions: a stack of open
// popup pages. Pushing shows a page (it appears), popping closes the top one (it disappears).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        public static Task PushAsync(PopupPage page, bool animate = true)
        {
            return Instance.PushAsync(page, animate);
        }

        private class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> _stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => _stack;

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                if (page == null)
                    return Task.FromException(new ArgumentNullException(nameof(page)));
                if (_stack.Contains(page))
                    return Task.FromException(new InvalidOperationException("The page has been pushed already."));

                // A popup lives under the app's main page, so its resources and its Navigation resolve there.
                page.Parent = Application.Current.MainPage;
                _stack.Add(page);
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                if (_stack.Count == 0)
                    return Task.FromException(new InvalidOperationException("No page in the popup stack."));

                var page = _stack[_stack.Count - 1];
                _stack.RemoveAt(_stack.Count - 1);
                page.SendDisappearing();
                // It leaves its parent once off the screen (after its closing animation), so what its handler does next still
                // navigates from it.
                Device.BeginInvokeOnMainThread(() => page.Parent = null);
                return Task.CompletedTask;
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }
    }
}
