/*
 * Base activity for the app's screens: it locks portrait, hides the soft keyboard, initializes the
 * service container when needed, and sends the home screen back through the splash screen once
 * company data is an hour old.
 */
using System;
using Android.App;
using Android.Content;

using Magnet.Mobile.Services;
using Android.OS;
using Android.Views;
using Android.Widget;


namespace Magnet.Mobile.Droid
{
    public class BaseScreen : Activity
    {
        private ISessionService _sessionService;
        /// <summary>
        /// Resolved on first access and then cached, so the container must be initialized before
        /// the first read.
        /// </summary>
        public ISessionService SessionService {
            get {
                if (_sessionService == null) {
                    _sessionService = Container.Resolve<ISessionService>();
                }
                return _sessionService;
            }
        }
        protected override void OnCreate(Bundle savedInstanceState) {
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            Window.SetSoftInputMode(SoftInput.StateHidden);
            if (!Container.IsInitialized && !(GetType().IsAssignableFrom(typeof(SplashScreen)))) {
                Container.Initialize();
            }
            if (GetType().IsAssignableFrom(Container.ResolveType<SliderHomeScreen>())) {
                // For example, a last update at 10:00 and a start at 11:05 gives 65 minutes, so
                // the app restarts at the splash screen to reload the company.
                if (DateTime.Now.Subtract(SessionService.LastCompanyUpdate).TotalMinutes >= 60) {
                    var intent = new Intent(this, typeof(SplashScreen));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                    Finish();
                }
            }

            base.OnCreate(savedInstanceState);
        }
    }
}
