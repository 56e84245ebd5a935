// Stand-in for Mono.Android's Android.Widget lists, adapters, buttons with a checked state, pickers and the action
// bar (Toolbar): the members the app calls. A list's items are its children, made by its adapter when the list is
// laid out after its adapter or the adapter's data changed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    /// <summary>Shows each item's text in a text view (the framework's simple_spinner_item layout).</summary>
    public class ArrayAdapter : BaseAdapter
    {
        readonly Context _context;
        readonly List<object> _items;

        private protected ArrayAdapter(Context context, IEnumerable<object> items)
        {
            _context = context;
            _items = items.ToList();
        }

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => _items[position]?.ToString();

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) =>
            new TextView(_context) { Text = _items[position]?.ToString() };

        /// <summary>
        /// The resource is ignored and nothing is stored, so the drop-down rows look like the item
        /// views. Android instead uses this layout for each row of the drop-down.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        /// <summary>
        /// textViewResourceId is ignored, and every item shows as a new TextView of its ToString.
        /// Android inflates the given layout for each item and reuses convertView when one is
        /// passed.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, objects.Cast<object>()) { }
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object
    {
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }

        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
    }

    /// <summary>A view whose children are its items; they are made again on the next layout once its data changed.</summary>
    public abstract class AdapterView : ViewGroup
    {
        private protected bool DataChanged;

        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        private protected abstract IEnumerable<View> MakeItems();

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            if (DataChanged)
            {
                DataChanged = false;
                RemoveAllViews();
                foreach (var item in MakeItems())
                    AddView(item);
            }
            base.OnLayout(changed, left, top, right, bottom);
        }

        private protected void OnItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
            return ItemClick != null;
        }

        /// <summary>A long press on an item (the device's finger held on it).</summary>
        public bool PerformItemLongClick(View view, int position, long id)
        {
            ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(position));
            return ItemLongClick != null;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }

            public int Position { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { Position = position; }

            public int Position { get; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(int position) { Position = position; }

            public int Position { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : BaseAdapter
    {
        T _adapter;

        protected AdapterView(Context context) : base(context) { }

        public T Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                    _adapter.Changed -= OnChanged;
                _adapter = value;
                if (_adapter != null)
                    _adapter.Changed += OnChanged;
                OnChanged();
            }
        }

        private protected virtual void OnChanged() => DataChanged = true;
    }

    public enum ChoiceMode { Single = 1 }

    public class ListView : AdapterView<BaseAdapter>
    {
        int _checked = -1;

        public ListView(Context context) : base(context) { }

        public ChoiceMode ChoiceMode { get; set; }

        public bool IsItemChecked(int position) => ChoiceMode == ChoiceMode.Single && position == _checked;

        /// <summary>
        /// Every item of the adapter becomes a child view at once, each made fresh with no
        /// convertView. Android's ListView makes views only for the rows on screen and recycles
        /// them as it scrolls.
        /// </summary>
        private protected override IEnumerable<View> MakeItems() =>
            Enumerable.Range(0, Adapter?.Count ?? 0).Select(i => Adapter.GetView(i, null, this)).ToList();

        /// <summary>In single choice the clicked item becomes the checked one.</summary>
        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single)
            {
                _checked = position;
                DataChanged = true;
            }
            return base.PerformItemClick(view, position, id);
        }
    }

    /// <summary>Groups with their children under the expanded ones; a click on a group expands or collapses it.</summary>
    public class ExpandableListView : ListView
    {
        BaseExpandableListAdapter _adapter;
        readonly HashSet<int> _expanded = new HashSet<int>();
        readonly List<(int Group, int Child)> _positions = new List<(int, int)>();

        public ExpandableListView(Context context) : base(context) { }

        public void SetAdapter(BaseExpandableListAdapter adapter)
        {
            _adapter = adapter;
            DataChanged = true;
        }

        public bool ExpandGroup(int groupPos)
        {
            DataChanged = true;
            return _expanded.Add(groupPos);
        }

        private protected override IEnumerable<View> MakeItems()
        {
            _positions.Clear();
            var items = new List<View>();
            for (int g = 0; g < (_adapter?.GroupCount ?? 0); g++)
            {
                bool expanded = _expanded.Contains(g);
                _positions.Add((g, -1));
                items.Add(_adapter.GetGroupView(g, expanded, null, this));
                int count = expanded ? _adapter.GetChildrenCount(g) : 0;
                for (int c = 0; c < count; c++)
                {
                    _positions.Add((g, c));
                    items.Add(_adapter.GetChildView(g, c, c == count - 1, null, this));
                }
            }
            return items;
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            var (group, child) = _positions[position];
            if (child >= 0)
                return false;
            if (!_expanded.Remove(group))
                _expanded.Add(group);
            DataChanged = true;
            return true;
        }
    }

    /// <summary>Shows its selected item; a click opens the list of its items to pick from. Once laid out with another
    /// item selected than last time (the first too), it tells ItemSelected.</summary>
    public class Spinner : AdapterView<BaseAdapter>
    {
        int _selected, _told = -1;

        public Spinner(Context context) : base(context) { Clickable = true; }

        public int SelectedItemPosition => Adapter == null || Adapter.Count == 0 ? -1 : _selected;

        public void SetSelection(int position)
        {
            _selected = position;
            DataChanged = true;
        }

        private protected override void OnChanged()
        {
            _selected = Math.Min(_selected, Math.Max(0, (Adapter?.Count ?? 0) - 1));
            base.OnChanged();
        }

        private protected override IEnumerable<View> MakeItems() =>
            SelectedItemPosition < 0 ? Enumerable.Empty<View>() : new[] { Adapter.GetView(_selected, null, this) };

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
            if (SelectedItemPosition >= 0 && SelectedItemPosition != _told)
                OnItemSelected(_told = SelectedItemPosition);
        }

        public override bool PerformClick()
        {
            if (Adapter == null)
                return false;
            var texts = Enumerable.Range(0, Adapter.Count).Select(i => TextOf(Adapter.GetView(i, null, this))).ToArray();
            new AlertDialog.Builder(Context).SetItems(texts, (s, e) => SetSelection(e.Which)).Show();
            return true;
        }

        static string TextOf(View view) => view is TextView text ? text.Text
            : view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).Select(i => TextOf(group.GetChildAt(i))).FirstOrDefault(t => t != null) : null;
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }

        public bool Checked { get; set; }

        /// <summary>A click turns the button over before the click handlers hear of it.</summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // This always returns true. Android's CompoundButton returns what the base click
            // returns, that is, whether a click listener ran.
            return true;
        }

        public virtual void Toggle() => Checked = !Checked;
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
    }

    /// <summary>A click checks it; only another choice unchecks it.</summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        public override void Toggle() => Checked = true;
    }

    public class NumberPicker : View
    {
        int _value;

        public NumberPicker(Context context) : base(context) { }

        public int MinValue { get; set; }
        public int MaxValue { get; set; }

        public int Value
        {
            get => Math.Clamp(_value, MinValue, Math.Max(MinValue, MaxValue));
            set => _value = value;
        }
    }

    public class DatePicker : View
    {
        public DatePicker(Context context) : base(context) { }

        /// <summary>
        /// Year, Month and DayOfMonth stay 0 until UpdateDate is called, while Android's DatePicker
        /// starts on the current date.
        /// </summary>
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }
    }

    public class TimePicker : View
    {
        public TimePicker(Context context) : base(context) { }

        /// <summary>
        /// Hour and Minute start at 0 here, whereas Android's TimePicker starts at the current
        /// time.
        /// </summary>
        public int Hour { get; set; }
        public int Minute { get; set; }
    }

    public class RatingBar : View
    {
        public RatingBar(Context context) : base(context) { }

        public float Rating { get; set; }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    /// <summary>An activity's action bar: its title, then the action view of each item of the options menu.</summary>
    public class Toolbar : ViewGroup
    {
        IMenu _menu;

        public Toolbar(Context context) : base(context) { }

        public string Title { get; set; }

        public IMenu Menu
        {
            get => _menu;
            internal set
            {
                _menu = value;
                RemoveAllViews();
                for (int i = 0; i < value.Size(); i++)
                    AddView(value.GetItem(i).ActionView);
            }
        }
    }
}
