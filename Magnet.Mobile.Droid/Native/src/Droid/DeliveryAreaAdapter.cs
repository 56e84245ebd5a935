/*
 * Feeds a list of delivery areas to a list view. It fills one delivery area row per item and
 * reports row taps with the tapped DTO through the base adapter's row-selected hook.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    public class DeliveryAreaAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<DeliveryAreaDTO> _items;

        public DeliveryAreaAdapter(Activity activity, List<DeliveryAreaDTO> items) : base(activity) {
            _activity = activity;
            _items = items;
        }

        /// <summary>
        /// Returns null, so callers get the DTO through RowButtonClick instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) {
            return null;
        }

        public override long GetItemId(int position) {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            DeliveryAreaDTO daDTO = _items[position];
            // Reuses the recycled row when one is given; otherwise it inflates with attachToRoot
            // false, so the parent only supplies layout parameters.
            return new DeliveryAreaCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.delivery_area_cell, parent, false)) {
                Name = daDTO.Name,
                DeliveryFee  = daDTO.DeliveryFee,
                MinAmount = daDTO.MinAmount
            }.View;
        }

        public override int Count {
            get { return _items.Count; }
        }

        /// <summary>
        /// Runs the base handling first, then raises row selection with the position and its DTO;
        /// the position must be below Count.
        /// </summary>
        public override void RowButtonClick(int position) {
            base.RowButtonClick(position);
            var item = _items[position];
            OnTableRowSelected(position, item);
        }
    }
}
