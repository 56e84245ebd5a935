/*
 * Wraps one inflated district row and writes the district name into its single text view, which is
 * found by resource name through the Activity that owns the view.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
namespace Magnet.Mobile.Droid
{
	public class TrDistrictCell
	{
        ImageView imgBackground;
        private TextView _districtNameTextView;
        
        public TrDistrictCell(View view)
        {
            View = view;
			_districtNameTextView				= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrDistrictCellDistrictNameTextView"));
        }
		
		public View View { get; set; }
        public string Name
        {
        	set 
        	{ 
        		_districtNameTextView.Text = value;
        	} 
        }
	}
}
