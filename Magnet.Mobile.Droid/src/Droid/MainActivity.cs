using Android.App;
using Android.Content;
using Android.OS;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Starts the Forms app. Push registration starts when the home page asks for it, that is once the
    /// company is loaded, since the sender ID comes from the company.
    /// </summary>
    [Activity(Label = "Magnet", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Forms.Init(this, savedInstanceState);
            AppContainer.Initialize();

            MessagingCenter.Subscribe<object>(this, CompanyService.MESSAGE_REGISTER_PUSH_NOTIFICATION, sender =>
            {
                StartService(new Intent(this, typeof(RegistrationIntentService)));
            });

            LoadApplication(new App());
        }
    }
}
