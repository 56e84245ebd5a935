/*
 * Binds a list of saved credit cards to a ListView, one radio-button row per card showing its type
 * and last four digits, and passes a tapped card on through the base adapter's row-selected event.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class CreditCardAdapter : BaseAdapter
    {
		private Activity _activity;
        private List<CustomerCreditCardDTO> _items;

        public CreditCardAdapter(Activity activity, List<CustomerCreditCardDTO> items):base(activity)
        {
            _activity = activity;
            _items = items;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
        {
            // Row IDs are the card's own ID, not its position in the list.
            return _items[position].ID;
        }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = _items[position];

			// A recycled row view is reused, but a new CreditCardCell wrapper is built on each
			// call and looks up its child views again.
			var cell = new CreditCardCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.credit_card_cell, parent, false));
            cell.Title = string.Format(Lang.Get(LangKey.CREDIT_CARD_TYPE_WITH_LAST4_FORMAT), EnumHelper.CreditCardTypeToString(item.CreditCardType), item.Last4);
            // The radio button mirrors the ListView's checked state for this position, so a row
            // shows selected only when the list marks it checked.
            if (((ListView)parent).IsItemChecked(position) == true)
            {
                cell.IsSelected = true;
            }
            else
            {
                cell.IsSelected = false;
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
            // Redraws every row so the radio buttons are refreshed from the list's checked state
            // before the selection is raised with the card.
            this.NotifyDataSetChanged();

            var item = _items[position];
            OnTableRowSelected(position, item);
		}
	}
}
