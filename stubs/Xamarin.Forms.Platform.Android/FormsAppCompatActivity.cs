// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity and PlatformEffect. The activity shows the
// loaded application's current page: the top modal page, else the main page, down through its navigation page;
// a new main page closes the modal pages.
// As a renderer would, it sends Appearing and Disappearing when the shown pages change, and the app's Start,
// Sleep and Resume with the activity's lifecycle; the back key goes to the shown page first. A page's action sheet
// is shown as an Android dialog that lists its choices, and its prompt as one with a text field. A shown navigation page has its renderer (the app's own when it
// exports one), which keeps the toolbar.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android.AppCompat;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Application _application;
        List<Page> _shown = new List<Page>();
        readonly ConditionalWeakTable<NavigationPage, NavigationPageRenderer> _renderers = new ConditionalWeakTable<NavigationPage, NavigationPageRenderer>();
        bool _started, _resumed;

        protected void LoadApplication(Application application)
        {
            _application = application;
            // As the platform does, a new main page closes the modal pages shown over the old one.
            application.PropertyChanged += (s, e) =>
            {
                while (e.PropertyName == nameof(Application.MainPage) && application.MainPage?.Navigation.ModalStack.Count > 0)
                    application.MainPage.Navigation.PopModalAsync(false);
            };
            ActivityThread.Idle += ShowPages;
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => ShowActionSheet(sheet));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, prompt) => ShowPrompt(prompt));
        }

        /// <summary>A page's prompt: a dialog with a text field, answering its text, or null when cancelled.</summary>
        void ShowPrompt(PromptArguments prompt)
        {
            var field = new global::Android.Widget.EditText(this) { Text = prompt.InitialValue };
            new AlertDialog.Builder(this).SetTitle(prompt.Title).SetMessage(prompt.Message).SetView(field)
                .SetPositiveButton(prompt.Accept, (s, e) => prompt.SetResult(field.Text))
                .SetNegativeButton(prompt.Cancel, (s, e) => prompt.SetResult(null)).Show();
        }

        void ShowActionSheet(ActionSheetArguments sheet)
        {
            var buttons = sheet.Buttons.ToArray();
            new AlertDialog.Builder(this).SetTitle(sheet.Title).SetItems(buttons, (s, e) => sheet.SetResult(buttons[e.Which]))
                .SetPositiveButton(sheet.Cancel, (s, e) => sheet.SetResult(sheet.Cancel)).Show();
        }

        /// <summary>The view that stands for a toolbar item of a shown navigation page, if its renderer set one.</summary>
        public global::Android.Views.View ActionView(ToolbarItem item) => ShownPages().OfType<NavigationPage>()
            .Select(page => _renderers.TryGetValue(page, out var renderer) ? renderer.MenuItemOf(item)?.ActionView : null)
            .FirstOrDefault(view => view != null);

        /// <summary>The shown page and the pages that hold it, outermost first.</summary>
        public IEnumerable<Page> ShownPages()
        {
            var main = _application?.MainPage;
            for (var page = main?.Navigation.ModalStack.LastOrDefault() ?? main; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                yield return page;
        }

        void ShowPages()
        {
            var shown = _resumed ? ShownPages().ToList() : _shown;
            foreach (var page in _shown.Except(shown).Reverse())
                page.SendDisappearing();
            foreach (var page in shown.Except(_shown))
            {
                // As when its renderer is attached: the page shows its alerts and action sheets from now on.
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            _shown = shown;
            foreach (var page in shown.OfType<NavigationPage>())
                _renderers.GetValue(page, Renderer).UpdateToolbarItems();
        }

        NavigationPageRenderer Renderer(NavigationPage page)
        {
            var type = Registrar.Registered.GetHandlerType(page.GetType()) ?? typeof(NavigationPageRenderer);
            var renderer = (NavigationPageRenderer)Activator.CreateInstance(type, this);
            renderer.Element = page;
            return renderer;
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_started)
                _application?.SendResume();
            else
                _application?.SendStart();
            _started = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            _resumed = true;
        }

        protected override void OnPause()
        {
            _resumed = false;
            base.OnPause();
        }

        protected override void OnStop()
        {
            _application?.SendSleep();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ActivityThread.Idle -= ShowPages;
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            var main = _application?.MainPage;
            var modal = main?.Navigation.ModalStack.LastOrDefault();
            if ((modal ?? main)?.SendBackButtonPressed() == true)
                return;
            if (modal != null)
                main.Navigation.PopModalAsync();
            else
                base.OnBackPressed();
        }
    }

    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View>
    {
    }
}
