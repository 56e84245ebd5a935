/*
 * Wraps one us_delivery_area_cell row view. The constructor finds the child views and sets the
 * fixed minimum-amount caption, and the setters write the zip code and a currency-formatted
 * minimum amount.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Magnet.Mobile;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    public class UsDeliveryAreaCell
    {
        private ImageView imgBackground;
        private TextView _zipCodeTextView;
        private TextView _minAmountTitleTextView;
        private TextView _minAmountTextView;    

        public UsDeliveryAreaCell(View view)
        {
            View = view;
            _zipCodeTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsDeliveryAreaCellZipCodeTextView"));
            _minAmountTitleTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsDeliveryAreaCellMinAmountTitleTextView"));
            _minAmountTitleTextView.Text = Lang.Get(LangKey.MIN_AMOUNT);
            _minAmountTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsDeliveryAreaCellMinAmountTextView"));
        }

        public View View { get; set; }
    
        public string ZipCode
        {
            set { _zipCodeTextView.Text = value; }
        }

        public decimal MinAmount
        {
            // Resolves the session service on every set. Its Company must be loaded, because its
            // Currency decides how CurrencyHelper formats the decimal.
            set { _minAmountTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value); }
        }
    }
}
