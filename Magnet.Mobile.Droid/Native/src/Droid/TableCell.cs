/*
 * Wraps one inflated table row, looking up its text view by resource name; the write-only Table
 * property sets the shown name.
 */
using Android.App;
using Android.Widget;
using Android.Views;

namespace Magnet.Mobile.Droid
{
	public class TableCell
	{
		public View View { get; set; }
		private ImageView imgBackground;
		private TextView _tableTextView;
		public string Table { set { _tableTextView.Text = value; } }

		public TableCell (View view)
		{
			View = view;
			_tableTextView = (TextView)View.FindViewById<TextView> (ViewExtension.GetId ((Activity)view.Context, "TableCellTableTextView"));
		}
	}
}
