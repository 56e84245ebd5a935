// Stand-in for Mono.Android's Android.Views, Android.Views.InputMethods, Android.Widget and Android.Util
// namespaces: the views the app builds, kept as a tree that the device prints and operates (text, clicks).
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views.InputMethods;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        static int _lastId;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public ViewGroup Parent { get; internal set; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool Clickable { get; set; }

        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetMinimumHeight(int minHeight) { }
        public void SetBackgroundDrawable(Drawable background) { }

        public static int GenerateViewId() => Interlocked.Increment(ref _lastId);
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
            _children.Insert(index, child);
            child.Parent = this;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height) { }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
        }
    }

    /// <summary>An activity's or a dialog's window; its decor view is the root of what it shows.</summary>
    public class Window : Java.Lang.Object
    {
        public View DecorView { get; internal set; }
    }

    public enum ViewStates { Visible = 0, Gone = 8 }

    /// <summary>An item of a toolbar's menu; an action view takes its place in the bar.</summary>
    public interface IMenuItem
    {
        View ActionView { get; }

        IMenuItem SetActionView(View view);
    }

    [Flags]
    public enum GravityFlags { Right = 5, Center = 17 }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Done = 6 }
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

        public void SetGravity(GravityFlags gravity) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public void AddRule(LayoutRules verb, int subject) { }
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }
        public GravityFlags Gravity { get; set; }
        public Typeface Typeface { get; set; }
        public ImeAction ImeOptions { get; set; }

        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetTextColor(Color color) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public void SetScaleType(ScaleType scaleType) { }
        public void SetColorFilter(Color color) { }
        public void SetImageDrawable(Drawable drawable) { }

        public sealed class ScaleType : Java.Lang.Object
        {
            public static ScaleType FitCenter { get; } = new ScaleType();
        }
    }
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
}
