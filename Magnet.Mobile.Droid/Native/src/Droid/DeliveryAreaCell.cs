/*
 * Binds one inflated delivery area row view. The constructor finds each label by its resource name
 * and sets the localized titles once. The write-only properties then put the name and the
 * currency-formatted amounts into the value labels. Only the view and its labels are kept, so the
 * shown values exist only as TextView text.
 */
using Android.App;
using Android.Widget;
using Android.Views;

using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// This wraps a delivery area row. Fee and minimum amount are formatted with the session
    /// company's currency, so SessionService.Company must be loaded first.
    /// </summary>
    public class DeliveryAreaCell
    {
        private ImageView imgBackground;
        public View View {get; set;}
        private TextView _nameTextView;
        /// <summary>
        /// Write-only: to read the name back, read _nameTextView.Text.
        /// </summary>
        public string Name {set {
                _nameTextView.Text = value;
            }
        }
        private TextView _minAmountTitleTextView;
        private TextView _minAmountTextView;
        public decimal MinAmount {
            set {
                // The session service is resolved on every set, so the currency is whichever
                // company the session holds at that moment.
                _minAmountTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value);
            }
        }
        private TextView _deliveryFeeTitleTextView;
        private TextView _deliveryFeeTextView;
        public decimal DeliveryFee {
            set {
                _deliveryFeeTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value);
            }
        }

        public DeliveryAreaCell(View view) {
            View = view;

            // The cast requires the view's Context to be an Activity. Any other context throws
            // InvalidCastException here, before any label is found.
            _nameTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "DeliveryAreaCellNameTextView"));

            _minAmountTitleTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "DeliveryAreaCellMinAmountTitleTextView"));
            // Titles are set only at construction, so later language changes are not shown on an
            // existing cell.
            _minAmountTitleTextView.Text = Lang.Get(LangKey.MIN_AMOUNT);
            _minAmountTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "DeliveryAreaCellMinAmountTextView"));

            _deliveryFeeTitleTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "DeliveryAreaCellDeliveryFeeTitleTextView"));
            _deliveryFeeTitleTextView.Text = Lang.Get(LangKey.DELIVERY_FEE);
            _deliveryFeeTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "DeliveryAreaCellDeliveryFeeTextView"));
        }
    }
}
