/*
 * Supplies the fixed two-row More menu, with account information at position 0 and feedback at
 * position 1, and forwards taps as row selections that carry no data item.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class MoreAdapter : BaseAdapter
    {
		private Activity _activity;

		public MoreAdapter(Activity activity):base(activity)
        {
			_activity = activity;
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
        {
			// Rows have no backing items, so the position doubles as the ID.
			return position;
        }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var cell = new MoreCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.more_cell, parent, false));
			// Any position other than 0 or 1 leaves the cell as inflated; Count keeps the list to
			// those two.
			if (position == 0)
			{
				cell.UpdateData(Resource.Drawable.user_icon, Lang.Get(LangKey.MY_ACCOUNT_INFORMATION));
			}
            else if(position == 1)
            {
                cell.UpdateData(Resource.Drawable.feedback_icon, Lang.Get(LangKey.FEEDBACK));
            }
            return cell.View;
		}

		public override int Count
		{
			get { return 2; }
		}

		public override void RowButtonClick(int position)
		{
			base.RowButtonClick(position);
			// Null is passed as the data, so handlers must choose by row index alone.
			OnTableRowSelected(position, null);
		}
	}
}
