/*
 * Shows the order methods a restaurant offers, one row each. Each row gets a localized title and
 * hint chosen by its method, and its id is the method's enum value. A tap goes to the base
 * adapter's row-selected hook with the tapped DTO, which the owning screen uses to store the
 * chosen method.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.App;

using Magnet.Mobile.DTO;


namespace Magnet.Mobile.Droid
{
    public class OrderMethodAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<OrderMethodDTO> _items;

        public OrderMethodAdapter(Activity activity, List<OrderMethodDTO> items) : base(activity) {
            _activity = activity;
            _items = items;
        }

        public override Java.Lang.Object GetItem(int position) {
            return null;
        }

        public override long GetItemId(int position) {
            // The id is the enum value, not the position, so each row keeps the same id for its
            // method.
            return (int)_items[position].OrderMethod;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            OrderMethodDTO omDTO = _items[position];
            // Reuses the recycled row view when there is one; otherwise it inflates a new one
            // without attaching it.
            OrderMethodCell orderMethodCell = new OrderMethodCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.order_method_cell, parent, false));

            // A method that matches none of the four checks leaves the row's texts as they were in
            // the reused or inflated view.
            if (omDTO.OrderMethod == OrderMethod.Delivery) {
                orderMethodCell.Title =  Lang.Get(LangKey.ORDER_METHOD_DELIVERY);
                orderMethodCell.Subtitle = Lang.Get(LangKey.ORDER_METHOD_DELIVERY_HINT);
            }
            if (omDTO.OrderMethod == OrderMethod.Pickup) {
                orderMethodCell.Title =  Lang.Get(LangKey.ORDER_METHOD_PICKUP);
                orderMethodCell.Subtitle = Lang.Get(LangKey.ORDER_METHOD_PICKUP_HINT);
            }
            if (omDTO.OrderMethod == OrderMethod.EatIn) {
                orderMethodCell.Title =  Lang.Get(LangKey.ORDER_METHOD_EATIN);
                orderMethodCell.Subtitle = Lang.Get(LangKey.ORDER_METHOD_EATIN_HINT);
            }
            if (omDTO.OrderMethod == OrderMethod.TableOrder) {
                orderMethodCell.Title =  Lang.Get(LangKey.ORDER_METHOD_TABLEORDER);
                orderMethodCell.Subtitle = Lang.Get(LangKey.ORDER_METHOD_TABLEORDER_HINT);
            }

            return orderMethodCell.View;
        }

        public override int Count {
            get { return _items.Count; }
        }

        public override void RowButtonClick(int position) {
            base.RowButtonClick(position);
            var item = _items[position];
            OnTableRowSelected(position, item);
        }
    }
}
