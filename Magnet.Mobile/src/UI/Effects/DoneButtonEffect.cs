/*
 * A routing effect that resolves to the platform effect registered as "Magnet.DoneButtonEffect".
 */
using Xamarin.Forms;

namespace Magnet.Mobile.UI.Effects
{
    public class DoneButtonEffect : RoutingEffect
    {
        public DoneButtonEffect() :
            base("Magnet." + nameof(DoneButtonEffect))
        {
        }
    }
}
