/*
 * Wraps one delivery-area row view, finding its text views by ID through the owning Activity and
 * exposing write-only properties that set their text. The minimum-amount label is filled once in
 * the constructor, while District, CityAndCounty and MinAmount are written later. The view's
 * Context must be an Activity, since every lookup casts it to one.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
namespace Magnet.Mobile.Droid
{
	/// <summary>
	/// Holds the views of one delivery-area row; the minimum-order label is set once when the cell
	/// is made.
	/// </summary>
	public class TrDeliveryAreaCell
	{
        ImageView imgBackground;
        private TextView _districtTextView;
        private TextView _cityAndCountyTextView;
        private TextView _minAmountTitleTextView;
        private TextView _minAmountTextView;
        
        /// <summary>
        /// Each ID lookup casts view.Context to Activity, so a view inflated with any other context
        /// throws InvalidCastException here.
        /// </summary>
        public TrDeliveryAreaCell(View view)
        {
            View = view;
			_districtTextView									= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrDeliveryAreaCellDistrictTextView"));
			_cityAndCountyTextView								= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrDeliveryAreaCellCityAndCountyTextView"));
			_minAmountTitleTextView								= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrDeliveryAreaCellMinAmountTitleTextView"));
            _minAmountTitleTextView.Text						= Lang.Get(LangKey.MIN_AMOUNT);
			_minAmountTextView									= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrDeliveryAreaCellMinAmountTextView"));
        }
		
		/// <summary>
		/// The text views are found once from the view passed to the constructor, so assigning View
		/// later does not redirect the setters below.
		/// </summary>
		public View View { get; set; }
        public string District
        {
        	set 
        	{ 
        		_districtTextView.Text = value;
        	} 
        }
        public string CityAndCounty
        {
        	set
        	{
				_cityAndCountyTextView.Text						= value;
        	}
        }
        /// <summary>
        /// The session service is resolved on every set, so the currency is whichever company the
        /// session holds at that moment.
        /// </summary>
        public decimal MinAmount
        {
        	set
        	{
				// Uses the session company's currency, as product prices do, so both show amounts
				// alike.
				_minAmountTextView.Text							= CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value);
        	}
        }
	}
}
