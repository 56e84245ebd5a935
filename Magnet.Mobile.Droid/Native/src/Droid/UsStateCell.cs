/*
 * Wraps one us_state_cell row view and writes the state name into its single text view, found once
 * in the constructor.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Magnet.Mobile;

namespace Magnet.Mobile.Droid
{
    public class UsStateCell
    {
        private ImageView imgBackground;
        private TextView _stateNameTextView;

        public UsStateCell(View view)
        {
            View = view;
            _stateNameTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsStateCellStateNameTextView"));
        }

        public View View { get; set; }
    
        public string Name
        {
            set { _stateNameTextView.Text = value; }
        }        
    }
}
