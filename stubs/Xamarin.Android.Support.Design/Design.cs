// Stand-in for the Design support library's BottomNavigationView and TabLayout (Android.Support.Design.Widget): their
// items (the menu's, which the device shows by their titles) and tabs are their children, laid out each frame; a click
// on one selects it and tells the listeners.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    public class BottomNavigationView : FrameLayout
    {
        public BottomNavigationView(Context context) : base(context) { }

        public IMenu Menu { get; } = new MenuBuilder();
        public ColorStateList ItemTextColor { get; set; }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            RemoveAllViews();
            for (int i = 0; i < Menu.Size(); i++)
            {
                var item = Menu.GetItem(i);
                var view = new View(Context);
                // The click only raises the event and the item is never marked checked, whereas
                // the library's view checks the item when the listener accepts the selection;
                // ItemTextColor is stored but never applied.
                view.Click += (s, e) => NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(item));
                AddView(view);
            }
            base.OnLayout(changed, left, top, right, bottom);
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(IMenuItem item) { Item = item; }

            public IMenuItem Item { get; }
        }
    }

    /// <summary>The first tab added is selected.</summary>
    public class TabLayout : FrameLayout
    {
        readonly List<Tab> _tabs = new List<Tab>();
        Tab _selected;

        public TabLayout(Context context) : base(context) { }

        public int SelectedTabPosition => _selected?.Position ?? -1;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public Tab NewTab() => new Tab();

        public void AddTab(Tab tab)
        {
            tab.Position = _tabs.Count;
            _tabs.Add(tab);
            if (_selected == null)
                Select(tab);
        }

        void Select(Tab tab)
        {
            if (tab == _selected)
                return;
            _selected = tab;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            RemoveAllViews();
            foreach (var tab in _tabs)
            {
                var view = new TextView(Context) { Text = tab.Text, Selected = tab == _selected };
                view.Click += (s, e) => Select(tab);
                AddView(view);
            }
            base.OnLayout(changed, left, top, right, bottom);
        }

        public sealed class Tab : Java.Lang.Object
        {
            public int Position { get; internal set; } = -1;
            public string Text { get; private set; }

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }

            public Tab Tab { get; }
        }
    }
}
