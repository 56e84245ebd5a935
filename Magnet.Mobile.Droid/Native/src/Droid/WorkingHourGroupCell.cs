/*
 * Holds a working-hours group header row and sets its order method label, which it finds by
 * resource name. The view's context must be an Activity for the lookup cast.
 */
using Android.Widget;
using Android.Views;
using Android.Net;
using Magnet.Mobile.DTO;
using Android.App;

namespace Magnet.Mobile.Droid
{
    public class WorkingHourGroupCell
    {
        public View View {get; set;}
        private TextView _orderMethodTextView;
        public string OrderMethod {set {
                _orderMethodTextView.Text = value;
            }
        }

        public WorkingHourGroupCell(View view) {
            View = view;

            _orderMethodTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "WorkingHourGroupCellOrderMethodTextView"));
        }
    }
}
