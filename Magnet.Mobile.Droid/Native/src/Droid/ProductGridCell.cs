/*
 * Holds the views of one product tile in a RecyclerView grid and lets its adapter set the title,
 * price and image. The constructor finds the three child views by resource name, casting the
 * view's Context to Activity, so the tile must be inflated with an activity context. A tap on the
 * tile reports the holder's position to the listener passed in. Title and Price can only be set,
 * and each writes straight into its TextView.
 */
using System;

using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Graphics;
using Android.Content.Res;
using Android.Content;
using Android.Net;
using Magnet.Mobile.Services;
using Magnet.Mobile.Helpers;

namespace Magnet.Mobile.Droid
{
	public class ProductGridCell : RecyclerView.ViewHolder
	{
		#region Declarations

		private bool _hasImage;

		private TextView _titleTextView;
		private TextView _priceTextView;
		private WebImageView _productWebImageView;

		#endregion

		#region Public Properties

		public string Title
		{
			set
			{
				_titleTextView.Text = value;
			}
		}

		public decimal Price
		{
			set
			{
				// The currency comes from the session's company, resolved at each set; the amount
				// is formatted by CurrencyHelper.
				_priceTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value);
			}
		}

		#endregion

		#region Private Properties

		private CompanyService _companyService = Container.Resolve<CompanyService>();

		#endregion

		#region Constructors

		public ProductGridCell(View view, Action<int> listener) : base(view)
		{
			_titleTextView = view.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "ProductGridCellTitleTextView"));
			_priceTextView = view.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "ProductGridCellPriceTextView"));
			_productWebImageView = view.FindViewById<WebImageView>(ViewExtension.GetId((Activity)view.Context, "ProductGridCellProductWebImageView"));

			// Position is read when the tap happens, not when the holder is built, so a recycled
			// holder reports its current row.
			view.Click += (sender, e) => listener(Position);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// A null url clears the picture and drops a download still on its way for an earlier url.
		/// </summary>
		public void DownloadImage(string url)
		{
			if (url != null)
				_productWebImageView.DownloadImage(url);
			else
			{
				_productWebImageView.Url = null;
				_productWebImageView.SetImageDrawable(null);
			}
		}

		#endregion
	}
}
