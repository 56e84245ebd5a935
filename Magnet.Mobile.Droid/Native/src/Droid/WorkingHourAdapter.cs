/*
 * Feeds a restaurant's working hours into an expandable list, with one group per order method and
 * one child row per working-hour entry under it. Group rows show the localized name of the order
 * method. Child rows show a localized weekday name with either an open–close range or the closed
 * label. Ids are positions and children cannot be selected, so the list is for display only.
 */
using System;
using System.Linq;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Magnet.Mobile.Droid
{
    public class WorkingHourAdapter : BaseExpandableListAdapter
    {
        private Activity _activity;
        private DTO.RestaurantDTO _restaurant;

        public WorkingHourAdapter(Activity activity, DTO.RestaurantDTO restaurant)
        {
            _activity = activity;
            _restaurant = restaurant;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            Java.Lang.Object res = null;
            return res;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // The child count is the number of entries, so a method with seven day entries gets
            // seven rows.
            return _restaurant.OrderMethods[groupPosition].WorkingHours.Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // This picks the entry whose DayOfWeek equals the child position, whatever its place
            // in the list; Single needs exactly one entry per day value.
            DTO.WorkingHourDTO item = _restaurant.OrderMethods[groupPosition].WorkingHours.Single(x => x.DayOfWeek == childPosition);

            WorkingHourCell cell = new WorkingHourCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.working_hour_cell, parent, false));
            // DayNames starts on Sunday, so position 0 shows Sunday in the current culture's
            // language.
            cell.DayOfWeek = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.DayNames[childPosition];
            // OpenHour and CloseHour are read as DateTime ticks; for example, 324000000000 ticks
            // is 09:00 on the first day.
            DateTime openHour = new DateTime(item.OpenHour);
            DateTime closeHour = new DateTime(item.CloseHour);
            // Equal open and close times, such as 0 and 0, make the day show the closed label.
            if (openHour != closeHour)
            {
                cell.WorkingHour = String.Format("{0} - {1}",
                    openHour.ToString(Lang.Get(LangKey.HOUR_FORMAT)),
                    closeHour.ToString(Lang.Get(LangKey.HOUR_FORMAT))
                    );
            }
            else
            {
                cell.WorkingHour = Lang.Get(LangKey.CLOSED);
            }
            return cell.View;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            Java.Lang.Object res = null;
            return res;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            DTO.OrderMethodDTO item = _restaurant.OrderMethods[groupPosition];

            // A recycled group view is rebound in place; working_hour_group_cell is inflated only
            // when there is none.
            WorkingHourGroupCell cell = new WorkingHourGroupCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.working_hour_group_cell, parent, false));
            switch(item.OrderMethod)
            {
            case DTO.OrderMethod.Delivery:
                cell.OrderMethod = Lang.Get(LangKey.ORDER_METHOD_DELIVERY);
                break;
            case DTO.OrderMethod.Pickup:
                cell.OrderMethod = Lang.Get(LangKey.ORDER_METHOD_PICKUP);
                break;
            case DTO.OrderMethod.EatIn:
                cell.OrderMethod = Lang.Get(LangKey.ORDER_METHOD_EATIN);
                break;
            case DTO.OrderMethod.TableOrder:
                cell.OrderMethod = Lang.Get(LangKey.ORDER_METHOD_TABLEORDER);
                break;
            }
            return cell.View;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            // Working-hour rows are shown only and do not react to taps.
            return false;
        }

        public override int GroupCount
        {
            get
            {
                return _restaurant.OrderMethods.Count;
            }
        }

        public override bool HasStableIds
        {
            get
            {
                // Ids are positions, so they stay stable only while the restaurant's order methods
                // and hours are left unchanged during display.
                return true;
            }
        }

    }
}
