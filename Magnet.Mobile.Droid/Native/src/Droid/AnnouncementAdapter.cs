/*
 * Binds a list of announcement DTOs to a list view, one row per item showing its title. Each row's
 * id is the announcement's ID. A row click reports the index together with the DTO through the
 * adapter's selection notification.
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
    public class AnnouncementAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<DTO.AnnouncementDTO> _items;

        public AnnouncementAdapter(Activity activity, List<DTO.AnnouncementDTO> items) : base(activity)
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
            // Ids are the DTO IDs, not positions, so they follow an announcement wherever it sits
            // in the list.
            return _items[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            DTO.AnnouncementDTO item = _items[position];
            // A recycled convertView is rebound in place; announcement_cell is inflated only when
            // there is none.
            AnnouncementCell cell = new AnnouncementCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.announcement_cell, parent, false))
            {
                Title = item.Title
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
            base.RowButtonClick(position);
            DTO.AnnouncementDTO item = _items[position];
            // The whole DTO is sent as selection data, so a handler receives the full announcement
            // rather than just its ID.
            OnTableRowSelected(position, item);
        }

    }
}
