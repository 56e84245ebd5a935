/*
 * Wraps one county row. The constructor finds the name text view by resource name through the
 * Activity context, and the write-only Name property sets its text.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class TrCountyCell
	{
		private ImageView imgBackground;
		private TextView _countyNameTextView;

		public TrCountyCell(View view)
		{
			this.View = view;
			_countyNameTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("TrCountyCellCountyNameTextView"));
		}

		public View View { get; set; }

		public string Name
		{
			set
			{
				_countyNameTextView.Text = value;
			}
		}

	}
}
