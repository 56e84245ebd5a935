/*
 * Wraps one inflated arrival time row, finding its text view by resource name and exposing a
 * write-only property that sets the shown label; the view's Context must be an Activity for the
 * cast to succeed.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	public class EstimatedArrivalTimeCell
	{
		public View View { get; set; }
		private ImageView imgBackground;
		private TextView _estimatedArrivalTimeTextView;
		public string EstimatedArrivalTime { set { _estimatedArrivalTimeTextView.Text = value; } }

		public EstimatedArrivalTimeCell (View view)
		{
			View = view;
			_estimatedArrivalTimeTextView = (TextView)View.FindViewById<TextView> (ViewExtension.GetId ((Activity)view.Context, "EstimatedArrivalTimeCellEstimatedArrivalTimeTextView"));
		}
	}
}
