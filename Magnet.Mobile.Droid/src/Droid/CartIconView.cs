/*
 * Builds an app-bar cart icon: a tinted cart image with a small round badge showing how many items
 * are in the cart. Every constructor runs the same Initialize, which builds all the views in code.
 * The session's company must already be loaded, because the tint comes from its theme, and the
 * context must be an Activity. Callers update the badge through CartItemCount.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Graphics;
using Android.App;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Magnet.Mobile;

namespace Magnet.Mobile.Droid
{
	public class CartIconView :LinearLayout
	{
		private ISessionService _sessionService;
		private Activity _activity;

		/// <summary>
		/// Reads the theme's actionBarSize attribute in pixels, falling back to 0 when the theme
		/// does not define it; Recycle returns the attribute array to the system once read.
		/// </summary>
		public int ActionBarHeight
		{
			get
			{
				var styledAttributes = _activity.Theme.ObtainStyledAttributes(new int[]{ global::Android.Resource.Attribute.ActionBarSize });
				int toolbarHeight = (int)styledAttributes.GetDimension(0, 0);
				styledAttributes.Recycle();
				return toolbarHeight;
			}
		}

		/// <summary>
		/// Write-only: 0 hides the badge, and any other number, negative ones included, is shown as
		/// text, e.g. 3 shows "3".
		/// </summary>
		public int CartItemCount 
		{
			set
			{
				if (value == 0)
				{
					_itemCountTextView.Visibility = ViewStates.Gone;
				}
				else
				{
					_itemCountTextView.Text = value.ToString();
					_itemCountTextView.Visibility = ViewStates.Visible;
				} 
			}
		}

		private TextView _itemCountTextView;
		private ImageView _cartImageView;

		public CartIconView(Context context) : base(context)
		{
			Initialize(context);
		}

		public CartIconView(Context context, IAttributeSet attrs) : base(context, attrs)
	    {
		    Initialize(context);
	    }
	
	    public CartIconView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
	    {
		    Initialize(context);
	    }

	    private void Initialize(Context context)
	    {
			_sessionService = Container.Resolve<ISessionService>();
			// The cast throws if the view is created with a context that is not an Activity, such
			// as the application context.
			_activity = (Activity)context;

			Orientation = global::Android.Widget.Orientation.Horizontal;
			// Must come after _activity is set, since ActionBarHeight reads the activity's theme.
			SetMinimumHeight(ActionBarHeight);
			Clickable = true;

			RelativeLayout relativeLayout = new RelativeLayout(context);
			relativeLayout.LayoutParameters = new LayoutParams(DimensionHelper.DpToPixel(60),LayoutParams.MatchParent);			
			relativeLayout.SetGravity(GravityFlags.Right);
			this.AddView(relativeLayout);

			_cartImageView = new ImageView(context);
			// A generated ID lets the badge's AddRule calls below anchor to this image.
			_cartImageView.Id = View.GenerateViewId();
			_cartImageView.LayoutParameters = new RelativeLayout.LayoutParams(DimensionHelper.DpToPixel(44),LayoutParams.MatchParent){RightMargin = DimensionHelper.DpToPixel(6)};
	        _cartImageView.SetPadding(DimensionHelper.DpToPixel(8),DimensionHelper.DpToPixel(8),DimensionHelper.DpToPixel(8),DimensionHelper.DpToPixel(8));
			_cartImageView.SetScaleType(ImageView.ScaleType.FitCenter);

			// The icon is read from an embedded resource in the assembly that holds App, not from
			// Android resources.
			var stream  = System.Reflection.Assembly.GetAssembly(typeof(App)).GetManifestResourceStream("Magnet.Mobile.Images.ic_cart.png");
			Drawable drawable = Drawable.CreateFromStream(stream, "cartStream");
            _cartImageView.SetColorFilter(ColorHelper.ConvertToColor(_sessionService.Company.Theme.HeaderTextColor));
			_cartImageView.SetImageDrawable(drawable);
			relativeLayout.AddView(_cartImageView);

			_itemCountTextView = new TextView(context);
		    _itemCountTextView.Gravity = GravityFlags.Center;
			_itemCountTextView.Typeface = Typeface.CreateFromAsset(context.ApplicationContext.Assets, "Fonts/Avenir-Medium.ttf");
			_itemCountTextView.SetTextSize(ComplexUnitType.Sp, 10);
			_itemCountTextView.SetTextColor(Color.White);
			// At 20 by 20 dp, with 4 dp top and right margins and aligned to the image's top-right
			// corner, the badge sits inside the corner of the 44 dp image rather than past it.
			var itemCountLayoutParams = new RelativeLayout.LayoutParams(DimensionHelper.DpToPixel(20),DimensionHelper.DpToPixel(20)){TopMargin = DimensionHelper.DpToPixel(4),RightMargin = DimensionHelper.DpToPixel(4)};
			itemCountLayoutParams.AddRule(LayoutRules.AlignTop, _cartImageView.Id);
			itemCountLayoutParams.AddRule(LayoutRules.AlignRight, _cartImageView.Id);
			_itemCountTextView.LayoutParameters = itemCountLayoutParams;

		    GradientDrawable gdDefault = new GradientDrawable();
			gdDefault.SetColor(Color.Red.ToArgb());
		    gdDefault.SetShape(ShapeType.Oval);
		    gdDefault.SetStroke(DimensionHelper.DpToPixel(2), Color.White);
		    _itemCountTextView.SetBackgroundDrawable(gdDefault);
		    // The badge starts visible with no text until CartItemCount is set.
		    _itemCountTextView.Visibility = ViewStates.Visible;
			relativeLayout.AddView(_itemCountTextView);
	    }
	}
}
