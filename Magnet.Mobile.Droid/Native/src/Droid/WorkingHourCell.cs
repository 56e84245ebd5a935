/*
 * Wraps one inflated working-hour row and resolves its day-name and hours text views once in the
 * constructor. The two setters can only write: one puts in the weekday name, the other the hours
 * text or the closed label. WorkingHourAdapter sets both for every child row, including recycled
 * ones, so stale text is always replaced.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    public class WorkingHourCell
    {
        private ImageView imgBackground;
        private TextView _dayOfWeekTextView;
        private TextView _workingHourTextView;
        
        public View View { get; set; }
        public string DayOfWeek { 
            set
            {
                _dayOfWeekTextView.Text = value;
            }
        }
        public string WorkingHour { 
            set
            {
                // This takes either a formatted range such as "09:00 - 17:00" or the closed label,
                // as WorkingHourAdapter chooses.
                _workingHourTextView.Text = value;
            }
        }

        public WorkingHourCell(View view)
        {
            View = view;

            _dayOfWeekTextView = View.FindViewById<TextView>(view.Context.GetId("WorkingHourCellDayOfWeekTextView"));
            _workingHourTextView = View.FindViewById<TextView>(view.Context.GetId("WorkingHourCellWorkingHourTextView"));
        }
    }
}
