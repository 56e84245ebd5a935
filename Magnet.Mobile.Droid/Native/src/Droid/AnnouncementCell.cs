/*
 * Wraps one inflated announcement row and writes a title into its title text view; the title can
 * be set but never read back.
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
    public class AnnouncementCell
    {
        private TextView _titleTextView;

        public View View { get; set; }
        public String Title { 
            set
            {
                _titleTextView.Text = value;
            }
        }

        public AnnouncementCell(View view)
        {
            View = view;

            // The title view is resolved once in the constructor, so each Title assignment only
            // changes its text.
            _titleTextView = View.FindViewById<TextView>(view.Context.GetId("AnnouncementCellTitleTextView"));
        }

    }
}
