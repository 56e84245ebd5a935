/*
 * Binds one row layout that shows a location. The constructor finds the title, subtitle and four
 * order-method badge views in the given View and sets each badge's localized label once. Callers
 * then set Title, Subtitle and OrderMethods to fill the row. Those setters use the fields the
 * constructor fills, so they only work after construction. OrderMethods shows or hides each badge
 * depending on whether the list holds that method, and picks the badge background from the
 * method's status. Keeping the found views in fields lets the same cell be rebound to new data
 * without searching the layout again.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using System.Collections.Generic;
using System.Linq;

namespace Magnet.Mobile.Droid
{
    public class LocationCell
    {


        private View _view;

        private TextView _titleTextView;
        private TextView _subTitleTextView;

        private TextView _deliveryStatusTextView;
        private TextView _pickupStatusTextView;
        private TextView _eatInStatusTextView;
        private TextView _tableOrderStatusTextView;

        public View View
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }

        public string Title
        {
            set
            {
                _titleTextView.Text = value;
            }
        }

        public string Subtitle
        {
            set
            {
                _subTitleTextView.Text = value;
            }
        }

        /// <summary>
        /// Setting an empty list hides all four badges. A null list makes SingleOrDefault throw
        /// ArgumentNullException, and two entries with the same method make it throw
        /// InvalidOperationException. The cast of View.Context to Activity needs the view to have
        /// an Activity as its context.
        /// </summary>
        public List<OrderMethodDTO> OrderMethods
        {
            set
            {

                var deliveryOrderMethod = value.SingleOrDefault(x => x.OrderMethod == OrderMethod.Delivery);
                if(deliveryOrderMethod != null)
                {
                    // For example, a Delivery entry whose Status is Open passes "open" to
                    // GetDrawableId, and any other status passes "closed"; the result becomes the
                    // badge background.
                    _deliveryStatusTextView.SetBackgroundResource(((Activity)this.View.Context).GetDrawableId(deliveryOrderMethod.Status == OrderMethodStatus.Open ? "open" : "closed"));
                    _deliveryStatusTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Visibility is set to Gone here and back to Visible above, so a reused
                    // cell shows each badge according to its current data.
                    _deliveryStatusTextView.Visibility = ViewStates.Gone;
                }

                var pickupOrderMethod = value.SingleOrDefault(x => x.OrderMethod == OrderMethod.Pickup);
                if (pickupOrderMethod != null)
                {
                    _pickupStatusTextView.SetBackgroundResource(((Activity)this.View.Context).GetDrawableId(pickupOrderMethod.Status == OrderMethodStatus.Open ? "open" : "closed"));
                    _pickupStatusTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _pickupStatusTextView.Visibility = ViewStates.Gone;
                }

                var eatInOrderMethod = value.SingleOrDefault(x => x.OrderMethod == OrderMethod.EatIn);
                if (eatInOrderMethod != null)
                {
                    _eatInStatusTextView.SetBackgroundResource(((Activity)this.View.Context).GetDrawableId(eatInOrderMethod.Status == OrderMethodStatus.Open ? "open" : "closed"));
                    _eatInStatusTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _eatInStatusTextView.Visibility = ViewStates.Gone;
                }


                var tableOrderOrderMethod = value.SingleOrDefault(x => x.OrderMethod == OrderMethod.TableOrder);
                if (tableOrderOrderMethod != null)
                {
                    _tableOrderStatusTextView.SetBackgroundResource(((Activity)this.View.Context).GetDrawableId(tableOrderOrderMethod.Status == OrderMethodStatus.Open ? "open" : "closed"));
                    _tableOrderStatusTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _tableOrderStatusTextView.Visibility = ViewStates.Gone;
                }

            }
        }

        public LocationCell(View view)
        {

            // View is assigned before the lookups because every FindViewById below runs on it, and
            // the OrderMethods setter later reads its Context.
            this.View = view;

            _titleTextView = this.View.FindViewById<TextView>(Resource.Id.LocationCellTitleTextView);
            _subTitleTextView = this.View.FindViewById<TextView>(Resource.Id.LocationCellSubtitleTextView);

            _deliveryStatusTextView = this.View.FindViewById<TextView>(Resource.Id.LocationCellDeliveryStatusTextView);
            // Badge labels do not depend on the data, so they are set once here rather than in the
            // OrderMethods setter.
            _deliveryStatusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_DELIVERY);

            _pickupStatusTextView = this.View.FindViewById<TextView>(Resource.Id.LocationCellPickupStatusTextView);
            _pickupStatusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_PICKUP);

            _eatInStatusTextView = this.View.FindViewById<TextView>(Resource.Id.LocationCellEatInStatusTextView);
            _eatInStatusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_EATIN);

            _tableOrderStatusTextView = this.View.FindViewById<TextView>(Resource.Id.LocationCellTableOrderStatusTextView);
            _tableOrderStatusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_TABLEORDER);

        }
    }
}
