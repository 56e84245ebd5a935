/*
 * Supplies the promotion slider pages to a ViewPager, one page per image in the
 * PromotionSliderDTO. Each page inflates slider_image_cell, gives its image view the precomputed
 * minimum height, tags it with its position and starts downloading the banner image. The inflated
 * layout is both added to the container and returned as the page's key, which is why DestroyItem
 * removes that object and IsViewFromObject compares by identity. The page count is the number of
 * images.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class SliderPagerAdapter : PagerAdapter
	{
		#region Declarations

		private Activity _activity;
		private PromotionSliderDTO _promotionSlider;
		/// <summary>
		/// Minimum height in pixels applied to every page's image view.
		/// </summary>
		private int _calculatedHeight;

		#endregion

		#region Constructors

		public SliderPagerAdapter(Activity activity, PromotionSliderDTO promotionSlider, int calculatedHeight)
		{
			_activity = activity;
			_promotionSlider = promotionSlider;
			_calculatedHeight = calculatedHeight;
		}

		#endregion

		#region Public Methods

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			var bannerItem = _promotionSlider.Images[position];
			
			// Inflated without attaching, because AddView below adds it; attaching here would make
			// Inflate return the container instead.
			var layout = (ViewGroup)LayoutInflater.From(_activity).Inflate(ViewExtension.GetLayout(_activity, "slider_image_cell"), container, false);

			var sliderImageWebImageView = layout.FindViewById<WebImageView>(ViewExtension.GetId(_activity, "SliderImageCellMainWebImageView"));
			// Gives the page that height even before its image has downloaded.
			sliderImageWebImageView.SetMinimumHeight(_calculatedHeight);
			sliderImageWebImageView.Tag = position;

			sliderImageWebImageView.DownloadImage(bannerItem.Url);

			container.AddView(layout);
			// The layout itself is the key object the pager later passes to DestroyItem and
			// IsViewFromObject.
			return layout;
		}

		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			container.RemoveView((View)objectValue);
		}

		public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
		{
			return view == objectValue;
		}

		#endregion

		#region Public Properties

		public override int Count
		{
			get
			{
				return _promotionSlider.Images.Count;
			}
		}

		#endregion
	}
}
