/*
 * Wraps one inflated address type row and writes a name into its text view; Name can be set but
 * never read back.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    public class AddressTypeCell
    {
        private ImageView imgBackground;
        private TextView _addressTypeTextView;

        public View View { get; set; }
        public String Name { 
            set
            {
                _addressTypeTextView.Text = value;
            }
        }

        public AddressTypeCell(View view)
        {
            View = view;

            // The text view is resolved once per wrapper, so each later Name assignment only
            // changes its text.
            _addressTypeTextView = View.FindViewById<TextView>(view.Context.GetId("AddressTypeCellAddressTypeTextView"));
        }

    }
}
