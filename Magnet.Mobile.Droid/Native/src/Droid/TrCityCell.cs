/*
 * Wraps one inflated city row and writes the city name into its single text view, which is found
 * by resource name through the Activity that owns the view.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
namespace Magnet.Mobile.Droid
{
	public class TrCityCell
	{
        ImageView imgBackground;
        private TextView _cityNameTextView;
        
        public TrCityCell(View view)
        {
            View = view;
			_cityNameTextView				= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrCityCellCityNameTextView"));
        }
		
		public View View { get; set; }
        public string Name
        {
        	set 
        	{ 
        		_cityNameTextView.Text = value;
        	} 
        }
	}
}
