// Stand-in for the v4 support library's ViewPager and PagerAdapter (Android.Support.V4.View): its pages are its
// children, each made by the adapter (InstantiateItem adds it) when the pager is laid out after its adapter changed.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        PagerAdapter _adapter;
        bool _dataChanged;
        readonly List<Java.Lang.Object> _pages = new List<Java.Lang.Object>();

        public ViewPager(Context context) : base(context) { }

        public int CurrentItem { get; private set; }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                _dataChanged = true;
            }
        }

        /// <summary>
        /// This only records the index; no page is scrolled to, unlike the support library.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll) => CurrentItem = item;

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            if (_dataChanged)
            {
                _dataChanged = false;
                for (int i = _pages.Count - 1; i >= 0; i--)
                    _adapter.DestroyItem(this, i, _pages[i]);
                _pages.Clear();
                // Every page is instantiated here, not just the current one and its neighbours as
                // the support library does.
                for (int i = 0; i < (_adapter?.Count ?? 0); i++)
                    _pages.Add(_adapter.InstantiateItem(this, i));
            }
            base.OnLayout(changed, left, top, right, bottom);
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
    }
}
