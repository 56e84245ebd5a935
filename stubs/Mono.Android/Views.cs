// Stand-in for Mono.Android's Android.Views, Android.Views.InputMethods, Android.Widget, Android.Text and Android.Util
// namespaces: the views the app builds or inflates, kept as a tree that the device prints and operates (text, clicks,
// touches, focus). Each frame lays the tree out (Layout), which is when lists get their items from their adapters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.InputMethods;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        static int _lastId;
        EventHandler _click;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public ViewGroup Parent { get; internal set; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>Whether a touch clicks the view: a click handler makes it so.</summary>
        public bool Clickable { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public Drawable Background { get; set; }
        public IOnFocusChangeListener OnFocusChangeListener { get; set; }
        public IBinder WindowToken => (Context as Activity)?.Window;

        public event EventHandler Click
        {
            add { _click += value; Clickable = true; }
            remove => _click -= value;
        }
        public event EventHandler<TouchEventArgs> Touch;

        public virtual bool PerformClick()
        {
            _click?.Invoke(this, EventArgs.Empty);
            return _click != null;
        }

        /// <summary>A touch goes to the Touch handlers, which take it; with none, a finger lifted over the view clicks it.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch == null)
                return OnTouchEvent(e);
            Touch(this, new TouchEventArgs(e));
            return true;
        }

        /// <summary>A clickable view takes the touch; a finger lifted over it clicks it when it is enabled.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Clickable)
                return false;
            if (Enabled && e.Action == MotionEventActions.Up)
                PerformClick();
            return true;
        }

        /// <summary>The view takes the focus of its activity's window; the view that had it and this one hear of it.</summary>
        public bool RequestFocus()
        {
            // Any view takes the focus in this stub, unlike Android, which returns false for a
            // view that is not focusable or not visible.
            var window = (Context as Activity)?.Window;
            var old = window?.CurrentFocus;
            if (window == null || old == this)
                return window != null;
            window.CurrentFocus = this;
            old?.OnFocusChangeListener?.OnFocusChange(old, false);
            OnFocusChangeListener?.OnFocusChange(this, true);
            return true;
        }

        public View FindViewById(int id) => id == 0 ? null : Find(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>
        /// Padding and minimum height are ignored in this stub, unlike Android, where they affect
        /// measuring.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetMinimumHeight(int minHeight) { }
        public void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context.Resources.GetDrawable(resid);
        public void SetLayerType(LayerType layerType, Paint paint) { }

        public void Layout(int l, int t, int r, int b) => OnLayout(true, l, t, r, b);

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        /// <summary>
        /// Counts up without bound in this stub, unlike Android, which wraps back to 1 past
        /// 0x00FFFFFF.
        /// </summary>
        public static int GenerateViewId() => Interlocked.Increment(ref _lastId);

        public interface IOnFocusChangeListener
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(MotionEvent e) { Event = e; }

            public MotionEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => _children[index];

        public void AddView(View child) => AddView(child, _children.Count);

        public void AddView(View child, int index)
        {
            // A child that already has a parent is added again in this stub, unlike Android, which
            // throws IllegalStateException.
            _children.Insert(index, child);
            child.Parent = this;
        }

        public void RemoveView(View view)
        {
            if (_children.Remove(view))
                view.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in _children)
                child.Parent = null;
            _children.Clear();
        }

        internal override View Find(int id) => base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        /// <summary>Lays out each child in turn.</summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Every child gets the parent's full bounds in this stub, unlike Android, where each
            // layout class places its children by their measured sizes.
            foreach (var child in _children.ToList())
                child.Layout(left, top, right, bottom);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height) { }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    /// <summary>An activity's or a dialog's window; its decor view is the root of what it shows.</summary>
    public class Window : Java.Lang.Object, IBinder
    {
        public View DecorView { get; internal set; }
        public View CurrentFocus { get; internal set; }

        public void SetSoftInputMode(SoftInput mode) { }
        public void SetBackgroundDrawable(Drawable drawable) { }
        public void SetBackgroundDrawableResource(int resId) { }
    }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum WindowFeatures { NoTitle = 1 }

    [Flags]
    public enum SoftInput { StateHidden = 2, AdjustPan = 32 }

    public enum LayerType { Software = 1 }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        MotionEvent(MotionEventActions action) { Action = action; }

        public MotionEventActions Action { get; }

        /// <summary>
        /// Only the action is kept in this stub, whereas Android also records the times, the
        /// coordinates and the meta state.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) => new MotionEvent(action);
    }

    public enum ShowAsAction { Always = 2 }

    public interface IMenu
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        int Size();
        IMenuItem GetItem(int index);
    }

    /// <summary>An item of a menu; an action view takes its place in the bar. (A toolbar item of the Forms side's
    /// navigation page implements only the action view.)</summary>
    public interface IMenuItem
    {
        View ActionView { get; }

        IMenuItem SetActionView(View view);

        int ItemId => 0;

        /// <summary>
        /// The icon is ignored by this default, unlike Android's menu items, which show it.
        /// </summary>
        IMenuItem SetIcon(Drawable icon) => this;

        void SetShowAsAction(ShowAsAction actionEnum) { }
    }

    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    /// <summary>The system's menu (com.android.internal's MenuBuilder): items in their order, each showing its title as its text.</summary>
    public class MenuBuilder : Java.Lang.Object, IMenu
    {
        readonly List<MenuItemImpl> _items = new List<MenuItemImpl>();

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItemImpl(itemId, order, title);
            _items.Insert(_items.Count(i => i.Order <= order), item);
            return item;
        }

        public int Size() => _items.Count;

        public IMenuItem GetItem(int index) => _items[index];

        class MenuItemImpl : Java.Lang.Object, IMenuItem
        {
            readonly string _title;

            public MenuItemImpl(int itemId, int order, string title)
            {
                ItemId = itemId;
                Order = order;
                _title = title;
            }

            public int ItemId { get; }
            public int Order { get; }
            public View ActionView { get; private set; }

            public IMenuItem SetActionView(View view)
            {
                ActionView = view;
                return this;
            }

            public override string ToString() => _title;
        }
    }

    [Flags]
    public enum GravityFlags { Right = 5, Center = 17 }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Search = 3, Done = 6 }

    public enum HideSoftInputFlags { None = 0 }

    /// <summary>The keyboard: the device has none on screen, so there is nothing to hide.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Always false in this stub, unlike Android, which returns true when a shown keyboard was
        /// hidden.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public enum LayoutRules { AlignTop = 6, AlignRight = 7 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context) { }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        /// <summary>
        /// Gravity is ignored in this stub, unlike Android, where it positions the children.
        /// </summary>
        public void SetGravity(GravityFlags gravity) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public void AddRule(LayoutRules verb, int subject) { }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }
        public string Hint { get; set; }
        public Text.InputTypes InputType { get; set; }
        public GravityFlags Gravity { get; set; }
        public Typeface Typeface { get; set; }
        public ImeAction ImeOptions { get; set; }
        public int CompoundDrawablePadding { get; set; }

        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>
        /// Size and color are ignored in this stub, unlike Android, where they change how the text
        /// is drawn.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetTextColor(Color color) { }

        /// <summary>The keyboard's action key (done, search, ...) on this view.</summary>
        public void OnEditorAction(ImeAction actionCode) => EditorAction?.Invoke(this, new EditorActionEventArgs(actionCode));

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId) { ActionId = actionId; }

            public ImeAction ActionId { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }

        /// <summary>A touch gives an enabled field the focus.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Enabled && e.Action == MotionEventActions.Up)
                RequestFocus();
            base.OnTouchEvent(e);
            return true;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }

        /// <summary>What the view shows.</summary>
        public Drawable Drawable { get; private set; }

        public void SetScaleType(ScaleType scaleType) { }
        public void SetColorFilter(Color color) { }
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new Drawable(bm.ToString());
        public void SetImageURI(Net.Uri uri) => Drawable = uri == null ? null : new Drawable(uri.ToString());
        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : Context.Resources.GetDrawable(resId);

        public sealed class ScaleType : Java.Lang.Object
        {
            public static ScaleType FitCenter { get; } = new ScaleType();
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { TextVariationPassword = 0x80 }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public enum ComplexUnitType { Dip = 1, Sp = 2 }

    /// <summary>A screen 1080 pixels wide at density 3 (360 dp).</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density => 3f;
        public float ScaledDensity => 3f;
        public int WidthPixels => 1080;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            value * (unit == ComplexUnitType.Dip ? metrics.Density : metrics.ScaledDensity);
    }

    public class AndroidRuntimeException : Java.Lang.Exception
    {
        public AndroidRuntimeException(string message) : base(message) { }
    }

    /// <summary>The system log: a message is written to the phone's error output.</summary>
    public static class Log
    {
        public static int Error(string tag, string msg)
        {
            Console.Error.WriteLine("E/" + tag + ": " + msg);
            return 0;
        }
    }
}
