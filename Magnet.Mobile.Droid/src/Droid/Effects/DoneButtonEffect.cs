using Android.Views.InputMethods;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("Magnet")]
[assembly: ExportEffect(typeof(Magnet.Mobile.Droid.Effects.DoneButtonEffect), nameof(Magnet.Mobile.Droid.Effects.DoneButtonEffect))]

namespace Magnet.Mobile.Droid.Effects
{
    /// <summary>
    /// Platform side of Magnet.DoneButtonEffect: the keyboard of the entry shows a Done key, which closes it.
    /// </summary>
    public class DoneButtonEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Control is EditText editText)
            {
                editText.ImeOptions = ImeAction.Done;
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
