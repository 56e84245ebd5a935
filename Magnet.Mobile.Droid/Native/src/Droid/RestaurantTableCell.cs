/*
 * Wraps one inflated table-row view and caches its name text view, so the adapter can set the
 * table's name through the write-only Name property.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    public class RestaurantTableCell
    {
        private ImageView imgBackground;

        private TextView _tableNameTextView;
        public View View { get; set; }

        public string Name { set { _tableNameTextView.Text = value; } }


        public RestaurantTableCell(View view)
        {
            View = view;
            _tableNameTextView = View.FindViewById<TextView>(Resource.Id.RestaurantTableCellTableNameTextView);
        }
    }
}
