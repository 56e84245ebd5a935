// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity and PlatformEffect. The activity shows the
// loaded application's current page: the top modal page, else the main page, down through its navigation page;
// a new main page closes the modal pages.
// As a renderer would, it sends Appearing and Disappearing when the shown pages change, and the app's Start,
// Sleep and Resume with the activity's lifecycle; the back key goes to the shown page first. A page's action sheet
// is shown as an Android dialog with its choices.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Application _application;
        List<Page> _shown = new List<Page>();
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
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) =>
            {
                var choices = new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null).ToArray();
                var builder = new AlertDialog.Builder(this).SetTitle(sheet.Title).SetItems(choices, (s, e) => sheet.SetResult(choices[e.Which]));
                if (sheet.Cancel != null)
                    builder.SetNegativeButton(sheet.Cancel, (s, e) => sheet.SetResult(sheet.Cancel));
                builder.Show();
            });
        }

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
                page.IsPlatformEnabled = true;   // as its renderer does: the page's queued alerts and sheets now show
                page.SendAppearing();
            }
            _shown = shown;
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
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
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
