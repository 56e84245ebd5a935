using Android.App;
using Android.Views;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Lists the values of one multi-select option as check boxes, ticked as the option's
    /// SelectedOptionValues say; a tick or untick is passed on with the value's ID.
    /// </summary>
    public class MultiSelectOptionAdapter : BaseAdapter
    {
        private Activity _activity;
        private ProductOptionListDTO _productOption;

        public event MultiSelectOptionCellCheckedHandler MultiSelectOptionCellChecked;

        public MultiSelectOptionAdapter(Activity activity, ProductOptionListDTO productOption) : base(activity) {
            _activity = activity;
            _productOption = productOption;
        }

        public override Java.Lang.Object GetItem(int position) {
            return null;
        }

        public override long GetItemId(int position) {
            return _productOption.ProductOption.Values[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            ProductOptionValueDTO value = _productOption.ProductOption.Values[position];
            // Each row gets a view of its own: the cell adds a Click handler to the check box it
            // wraps, so a recycled view would also report for the row it showed before.
            var cell = new MultiSelectOptionCell(_activity.LayoutInflater.Inflate(Resource.Layout.multi_select_option_cell, parent, false), position, value.ID) {
                Name = OrderScreen.GetOptionValueText(value),
                Checked = _productOption.SelectedOptionValues.Contains(value.ID)
            };
            cell.MultiSelectOptionCellChecked += (sender, isChecked, optionValueID) => MultiSelectOptionCellChecked?.Invoke(sender, isChecked, optionValueID);
            return cell.View;
        }

        public override int Count {
            get { return _productOption.ProductOption.Values.Count; }
        }
    }
}
