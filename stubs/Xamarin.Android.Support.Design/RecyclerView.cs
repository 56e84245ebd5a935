// Stand-in for the v7 support library's RecyclerView (Android.Support.V7.Widget): its items are its children, a view
// holder's item view for each position, made and bound by its adapter when it is laid out after its adapter or the
// adapter's data changed; a holder is used again for its position while its view type stays.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;
        bool _dataChanged;
        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();

        public RecyclerView(Context context) : base(context) { }

        /// <summary>
        /// Unlike the support library, where the layout manager measures and places the children,
        /// the layout manager is ignored here.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) { }

        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
                _adapter.Changed -= OnChanged;
            _adapter = adapter;
            if (adapter != null)
                adapter.Changed += OnChanged;
            _holders.Clear();
            OnChanged();
        }

        void OnChanged() => _dataChanged = true;

        public int GetChildAdapterPosition(View child) => _holders.FindIndex(h => h.ItemView == child);

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            if (_dataChanged)
            {
                _dataChanged = false;
                RemoveAllViews();
                int count = _adapter?.ItemCount ?? 0;
                _holders.RemoveRange(Math.Min(count, _holders.Count), Math.Max(0, _holders.Count - count));
                // Unlike the support library, which binds only the items its layout manager shows
                // and recycles holders through a pool, every position is bound and added as a
                // child here.
                for (int position = 0; position < count; position++)
                {
                    int type = _adapter.GetItemViewType(position);
                    if (position == _holders.Count || _holders[position].ItemViewType != type)
                    {
                        var holder = _adapter.OnCreateViewHolder(this, type);
                        holder.ItemViewType = type;
                        if (position == _holders.Count)
                            _holders.Add(holder);
                        else
                            _holders[position] = holder;
                    }
                    _holders[position].Position = position;
                    _adapter.OnBindViewHolder(_holders[position], position);
                    AddView(_holders[position].ItemView);
                }
                foreach (var holder in _holders)
                    foreach (var decoration in _decorations)
                        decoration.GetItemOffsets(new Rect(), holder.ItemView, this, new State());
            }
            base.OnLayout(changed, left, top, right, bottom);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal event Action Changed;

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => Changed?.Invoke();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }

            public View ItemView { get; }

            /// <summary>The position the holder was last bound to.</summary>
            public int Position { get; internal set; } = -1;

            internal int ItemViewType { get; set; }
        }

        public abstract class LayoutManager : Java.Lang.Object { }

        public class State : Java.Lang.Object { }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// spanCount is ignored.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }
}
