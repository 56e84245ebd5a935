/*
 * Looks up resource IDs by name in the app's own package; GetIdentifier returns 0 when nothing
 * matches.
 */
using FFImageLoading;
using Android.Content;

namespace Magnet.Mobile.Helpers
{
    public class DrawableHelper
    {
        public static int GetDrawableId(Context context, string drawableName)
        {
            // The resource type goes inside the name here, as "drawable/name", instead of as a
            // separate argument.
            return context.Resources.GetIdentifier($"drawable/{drawableName}", null, context.PackageName);
        }

        public static int GetMipmapId(Context context, string mipmapName)
        {
            return context.Resources.GetIdentifier(mipmapName, "mipmap", context.PackageName);
        }
    }
}
