/*
 * Wraps one inflated row view and writes a number-of-people value into its text view. The value
 * must already be a string, so callers format the number first. The property can be set but never
 * read back.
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
    public class NumberOfPeopleCell
    {
        private ImageView imgBackground;
        private TextView _numberOfPeopleTextView;

        public View View { get; set; }
        public String NumberOfPeople { 
            set
            {
                _numberOfPeopleTextView.Text = value;
            }
        }

        public NumberOfPeopleCell(View view)
        {
            View = view;

            // The text view is resolved once here, so setting NumberOfPeople on a reused wrapper
            // does no further lookup.
            _numberOfPeopleTextView = View.FindViewById<TextView>(view.Context.GetId("NumberOfPeopleCellNumberOfPeopleTextView"));
        }

    }
}
