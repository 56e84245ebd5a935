/*
 * Wraps a list-cell view that holds one checkbox and turns each click on it into a
 * MultiSelectOptionCellChecked event carrying the checked state and the cell's option value ID.
 * Assigning View looks up the checkbox and hooks its click, so Name and Checked work only once a
 * view is set.
 */
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    public class MultiSelectOptionCell
    {
        private View _view;
        private int _optionValueID;
        private int _position;
        private CheckBox _optionValueCheckBox;

        public View View
        {
            get { return _view; }
            set
            {
                _view = value;
                // Each assignment adds a new click handler to the given view's checkbox, so
                // assigning the same view twice raises the event twice per click.
                InitializeViews();
            }
        }

        public string Name
        {
            set
            {
                _optionValueCheckBox.Text = value;
            }
        }

        public bool Checked
        {
            get
            {
                return _optionValueCheckBox.Checked;
            }
            set
            {
                _optionValueCheckBox.Checked = value;
            }
        }

        public delegate void MultiSelectOptionCellCheckedHandler(object sender, bool isChecked, int optionValueID);

        public event MultiSelectOptionCellCheckedHandler MultiSelectOptionCellChecked;

        public MultiSelectOptionCell(View view, int position, int optionValueID)
        {
            _position = position;
            _optionValueID = optionValueID;
            View = view;
        }

        private void InitializeViews()
        {
            _optionValueCheckBox = _view.FindViewById<CheckBox>(Resource.Id.MultiSelectOptionCellOptionValueCheckBox);
            _optionValueCheckBox.Click += delegate
            {
                // Checked is read after the checkbox has toggled, so it gives the new state.
                OnMultiSelectOptionCellChecked(_position, Checked, _optionValueID);
            };
        }

        public void OnMultiSelectOptionCellChecked(object sender, bool isChecked, int optionValueID)
        {
            // The sender argument is ignored, and subscribers always receive this cell.
            MultiSelectOptionCellChecked?.Invoke(this, isChecked, optionValueID);
        }
    }
}
