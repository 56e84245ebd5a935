/*
 * Wraps one inflated delivery type row and writes the title and subtitle strings into its two text
 * views. The views are looked up by resource name through the Activity that owns the row.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
namespace Magnet.Mobile.Droid
{
	public class DeliveryTypeCell
	{
        ImageView imgBackground;
        private TextView _titleTextView;
        private TextView _subTitleTextView;
        
        public DeliveryTypeCell(View view)
        {
            View = view;
			// The cast requires the row's Context to be an Activity; any other context makes the
			// constructor throw.
			_titleTextView						= View.FindViewById<TextView>(((Activity)view.Context).GetId("DeliveryTypeCellTitleTextView"));
			_subTitleTextView					= View.FindViewById<TextView>(((Activity)view.Context).GetId("DeliveryTypeCellSubtitleTextView"));
        }
		
		public View View { get; set; }
        public string Title
        {
        	set 
        	{ 
        		_titleTextView.Text = value;
        	} 
        }
        public string Subtitle
        {
        	set
        	{
				_subTitleTextView.Text						= value;
        	}
        }
	}
}
