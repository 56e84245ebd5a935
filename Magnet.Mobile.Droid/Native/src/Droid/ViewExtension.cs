/*
 * Extension methods that find Android resource ids by name at run time through
 * Resources.GetIdentifier, which returns 0 when nothing matches. WireUpViews uses reflection to
 * fill an activity's non-public View-typed fields, using the id whose name equals each field name.
 * The menu, layout, drawable and attr lookups search the application context's package, while
 * GetId uses the context it is given.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using Android.App;
using Android.Views;

namespace Magnet.Mobile.Droid
{
    public static class ViewExtension
    {
        /// <summary>
        /// Field names must match layout id names exactly. IsSubclassOf skips fields declared as
        /// plain View, and GetFields leaves out private fields of base types.
        /// </summary>
        public static void WireUpViews(this Activity activity)
        {
            var viewFields = activity.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(m => m.FieldType.IsSubclassOf(typeof(View)));

            if (!viewFields.Any()) return;

            viewFields.ToList().ForEach(m =>
            {
                try
                {
                    // Any failure while looking up or assigning a field is rethrown as
                    // MissingFieldException, naming that field and keeping the original exception.
                    var resourceId = activity.Resources.GetIdentifier(m.Name, "id", activity.PackageName);
                    m.SetValue(activity, activity.FindViewById(resourceId));
                }
                catch (Exception e)
                {
                    throw new MissingFieldException("Failed to wire up the field " + m.Name + " to a View in your layout with a corresponding identifier", e);
                }
            });
        }

        /// <summary>
        /// Resolves through Application.Context, so the activity argument does not affect the
        /// result.
        /// </summary>
        public static int GetMenu(this Activity activity, string name)
        {
            return Application.Context.Resources.GetIdentifier(name, "menu", Application.Context.PackageName);
        }

        #region View
        public static int GetLayout(this Activity activity, string name)
        {
            return Application.Context.Resources.GetIdentifier(name, "layout", Application.Context.PackageName);
        }

        public static int GetDrawableId(this Activity activity, string name)
        {
            return Application.Context.Resources.GetIdentifier(name, "drawable", Application.Context.PackageName);
        }

        public static int GetAttrId(this Activity activity, string name)
        {
            return Application.Context.Resources.GetIdentifier(name, "attr", Application.Context.PackageName);
        }

        public static int GetId(this Android.Content.Context context, string name)
        {
            return context.Resources.GetIdentifier(name, "id", context.PackageName);
        }
        #endregion
    }
}
