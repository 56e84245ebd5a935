// Stand-in for Xamarin.Forms.Platform.Android's AppCompat NavigationPageRenderer and ExportRendererAttribute: the
// toolbar of a navigation page.
// Its menu holds an item for each toolbar item of the page on top, made when that page comes on top; a renderer
// exported for the app's navigation page (ExportRenderer) dresses an item in UpdateMenuItemIcon, e.g. with an
// action view. Nothing is drawn: the device shows an item's action view under it and passes it the item's taps.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class NavigationPageRenderer : ViewGroup
    {
        Page _page;
        List<ToolbarItem> _items = new List<ToolbarItem>();
        readonly Dictionary<ToolbarItem, IMenuItem> _menu = new Dictionary<ToolbarItem, IMenuItem>();

        public NavigationPageRenderer(Context context) : base(context) { }

        public NavigationPage Element { get; internal set; }

        protected virtual void UpdateMenuItemIcon(Context context, IMenuItem menuItem, ToolbarItem toolBarItem) { }

        /// <summary>Builds the menu again when another page comes on top or its toolbar items change.</summary>
        internal void UpdateToolbarItems()
        {
            var page = Element.CurrentPage;
            if (page == _page && page.ToolbarItems.SequenceEqual(_items))
                return;
            _page = page;
            _items = page.ToolbarItems.ToList();
            _menu.Clear();
            foreach (var item in _items)
                UpdateMenuItemIcon(Context, _menu[item] = new MenuItem(), item);
        }

        internal IMenuItem MenuItemOf(ToolbarItem item) => _menu.TryGetValue(item, out var menuItem) ? menuItem : null;

        class MenuItem : Java.Lang.Object, IMenuItem
        {
            public global::Android.Views.View ActionView { get; private set; }

            public IMenuItem SetActionView(global::Android.Views.View view)
            {
                ActionView = view;
                return this;
            }
        }
    }
}

namespace Xamarin.Forms
{
    /// <summary>Names the renderer of a kind of element; Forms.Init registers the ones the app's assemblies export.</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(System.Type handler, System.Type target) : base(handler, target)
        {
        }
    }
}
