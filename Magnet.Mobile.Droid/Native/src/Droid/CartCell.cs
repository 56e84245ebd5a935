/*
 * Wraps one inflated cart row and exposes write-only text properties that the adapter sets once
 * per GetView. The constructor must run first, since every setter writes to a view it looked up.
 */
using Android.Views;
using Android.Widget;

using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Holds the views of one cart line; the sub total is formatted with the session company's
    /// currency.
    /// </summary>
    public class CartCell
    {
        private TextView _headingTextView;
        private TextView _subHeadingTextView;
        private TextView _quantityTextView;
        private TextView _subTotalTextView;

        public View View { get; set; }

        public string Heading {
            set { _headingTextView.Text = value; }
        }

        public string SubHeading {
            set { _subHeadingTextView.Text = value; }
        }

        public string Quantity {
            set { _quantityTextView.Text = value; }
        }

        public decimal SubTotal {
            // The session service is resolved on every set, so the currency is the session
            // company's at the moment the row is drawn.
            set { _subTotalTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value); }
        }

        public CartCell(View view) {
            View = view;
            // The view must come from the cart_cell layout; FindViewById gives null for an id it
            // lacks, and the matching setter then throws.
            _headingTextView = View.FindViewById<TextView>(Resource.Id.CartCellHeadingTextView);
            _subHeadingTextView = View.FindViewById<TextView>(Resource.Id.CartCellSubHeadingTextView);
            _quantityTextView = View.FindViewById<TextView>(Resource.Id.CartCellQuantityTextView);
            _subTotalTextView = View.FindViewById<TextView>(Resource.Id.CartCellSubTotalTextView);
        }
    }
}
