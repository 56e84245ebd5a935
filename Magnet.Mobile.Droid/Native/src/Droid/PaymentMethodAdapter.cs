/*
 * Binds payment method DTOs to a list, showing each one's name and description. A read-only flag
 * passed to the constructor hides each row's arrow and stops row clicks from reporting a
 * selection. Without it, a click passes the index and the DTO to the selection notification.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Magnet.Mobile.Droid
{
    public class PaymentMethodAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<DTO.PaymentMethodDTO> _items;
        /// <summary>
        /// The flag is fixed for the adapter's lifetime, so switching between read-only and
        /// selectable needs a new adapter.
        /// </summary>
        private bool _isReadOnly;

        public PaymentMethodAdapter(Activity activity, List<DTO.PaymentMethodDTO> items, bool isReadOnly) : base(activity)
        {
            _activity = activity;
            _items = items;
            _isReadOnly = isReadOnly;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Row ids are the payment method IDs, not the positions.
            return _items[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            DTO.PaymentMethodDTO item = _items[position];
            PaymentMethodCell cell = new PaymentMethodCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.payment_method_cell, parent, false))
            {
                Name = item.Name,
                Description = item.Description,
                ShowArrow = !_isReadOnly
            };
            return cell.View;
        }

        public override int Count
        {
            get
            {
                return _items.Count;
            }
        }

        public override void RowButtonClick(int position)
        {
            // The base call runs in both modes; the flag only decides whether a selection is
            // reported.
            base.RowButtonClick(position);
            // In read-only mode a click sends no selection data at all.
            if (!_isReadOnly) {
                DTO.PaymentMethodDTO item = _items[position];
                OnTableRowSelected(position, item);
            }
        }

    }
}
