/*
 * Wraps one delivery-area row. The constructor finds its text views by resource name and sets the
 * fixed minimum-amount caption from the language table. Setters then fill the post code and name
 * line and the formatted amount. The view's Context must be an Activity for the GetId lookups.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	public class GbDeliveryAreaCell
	{
		private ImageView imgBackground;
		private TextView _postCodeAndNameTextView;
		private TextView _minAmountTitleTextView;
		private TextView _minAmountTextView;

		public GbDeliveryAreaCell(View view)
		{
			this.View = view;
			_postCodeAndNameTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("GbPostCodeAndNameTextView"));

			_minAmountTitleTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("GbDeliveryAreaCellMinAmountTitleTextView"));
			_minAmountTitleTextView.Text = Lang.Get(LangKey.MIN_AMOUNT);
			_minAmountTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("GbDeliveryAreaCellMinAmountTextView"));
		}

		public View View { get; set; }

		public string PostCodeAndName
		{
			set
			{
				_postCodeAndNameTextView.Text = value;
			}
		}

		/// <summary>
		/// The session service is resolved on every set, and its Company is read at that point, so
		/// a company must be in the session before rows are drawn.
		/// </summary>
		public decimal MinAmount
		{
			set
			{
				// Formatted with the session company's currency, as DeliveryAreaCell does.
				_minAmountTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value);
			}
		}
	}
}
