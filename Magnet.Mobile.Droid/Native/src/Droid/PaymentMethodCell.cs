/*
 * Wraps one inflated payment method row and resolves its name and description text views and its
 * arrow image once in the constructor. The setters can only write: they change the text or the
 * arrow's visibility. A recycled row is therefore rebound just by setting all three again, which
 * PaymentMethodAdapter does for every row.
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
    public class PaymentMethodCell
    {
        private ImageView imgBackground;
        private TextView _nameTextView;
        private TextView _descriptionTextView;
        private ImageView _arrowImageView;
        
        public View View { get; set; }
        public String Name { 
            set
            {
                _nameTextView.Text = value;
            }
        }
        public String Description { 
            set
            {
                _descriptionTextView.Text = value;
            }
        }
        public bool ShowArrow { 
            set
            {
                // Invisible, unlike Gone, keeps the arrow's space, so the text layout stays the
                // same whether or not the arrow shows.
                _arrowImageView.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        public PaymentMethodCell(View view)
        {
            View = view;

            _nameTextView = View.FindViewById<TextView>(view.Context.GetId("PaymentMethodCellNameTextView"));
            _descriptionTextView = View.FindViewById<TextView>(view.Context.GetId("PaymentMethodCellDescriptionTextView"));
            _arrowImageView = View.FindViewById<ImageView>(view.Context.GetId("PaymentMethodCellArrowImageView"));
        }

    }
}
