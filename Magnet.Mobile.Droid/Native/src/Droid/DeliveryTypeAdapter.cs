/*
 * Feeds a list of DeliveryType values to a ListView and renders each one as a DeliveryTypeCell
 * with a localized title and hint. Row taps come in through RowButtonClick, which passes the row's
 * enum value to OnTableRowSelected, so listeners receive that value as the data object.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Views;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	public class DeliveryTypeAdapter : BaseAdapter
	{
		private Activity _activity;
        List<DeliveryType> _items;

		public DeliveryTypeAdapter(Activity activity, List<DeliveryType> items) : base(activity)
		{
			_activity									= activity;
            _items										= items;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			// The row id is the enum's numeric value, so two rows with the same delivery type
			// share one id.
			return (int)_items[position];
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item 										= _items[position];
			// A recycled convertView is wrapped in a new cell, so each call looks up the child
			// text views again.
			var cell										= new DeliveryTypeCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.delivery_type_cell, parent, false));

			// Only Delivery and Pickup set any text; another value leaves the cell's text views
			// untouched.
			if (item == DeliveryType.Delivery)
			{
				cell.Title 									= Lang.Get(LangKey.ORDER_METHOD_DELIVERY);
            	cell.Subtitle								= Lang.Get (LangKey.ORDER_METHOD_DELIVERY_HINT);
			}
			else if (item == DeliveryType.Pickup)
			{
				cell.Title 									= Lang.Get(LangKey.ORDER_METHOD_PICKUP);
            	cell.Subtitle								= Lang.Get (LangKey.ORDER_METHOD_PICKUP_HINT);
			}

			return cell.View;
		}

		public override int Count
		{
			get { return _items.Count; }
		}

		public override void RowButtonClick(int position)
		{
			base.RowButtonClick(position);
			var item 						= _items[position];
			OnTableRowSelected(position, item);
		}
	}
}
