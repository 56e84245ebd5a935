/*
 * Wraps one credit card row view and exposes its title text and radio button state to the adapter.
 */
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
	public class CreditCardCell
    {
        private TextView _titleTextView;
        private RadioButton _mainRadioButton;

        public View View { get; set; }
        
		public string Title
        {
            set
            {
                _titleTextView.Text = value;
            }
        }

        /// <summary>
        /// Reads and writes the radio button's Checked value directly; the cell keeps no state of
        /// its own.
        /// </summary>
        public bool IsSelected 
        {
            get
            {
                return _mainRadioButton.Checked;
            }

            set
            {
                _mainRadioButton.Checked = value;
            }
        }

        /// <summary>
        /// The child views are found once here, so the given view needs both IDs or the Title and
        /// IsSelected setters fail.
        /// </summary>
        public CreditCardCell(View view)
		{
			View = view;
			_titleTextView = View.FindViewById<TextView>(Resource.Id.CreditCardCellTitleTextView);
            _mainRadioButton = View.FindViewById<RadioButton>(Resource.Id.CreditCardCellMainRadioButton);
		}
    }
}
