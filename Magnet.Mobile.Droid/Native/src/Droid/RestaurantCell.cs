/*
 * Recycler view holder for a restaurant row. It finds its text views and three buttons by resource
 * name, labels the buttons, and reports each tap to the supplied listener as a fixed code: 1 for
 * areas, 2 for payment methods, 3 for hours. Title and Subtitle set plain text. Assigning an order
 * method fills the status badge and today's working hours.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Support.V7.Widget;
using Magnet.Mobile.DTO;
using Android.Content.Res;
using Android.App;
using Android.Util;
namespace Magnet.Mobile.Droid
{
    public class RestaurantCell: RecyclerView.ViewHolder
    {
        private TextView _titleTextView;
        private TextView _subTitleTextView;
        private TextView _statusTextView;
        private TextView _workingHourTextView;
        private Button _deliveryDistrictsButton;
        private Button _paymentMethodsButton;
        private Button _workingHoursButton;
        public String Title {
            set {
                _titleTextView.Text = value;
            }
        }

        public String Subtitle {
            set {
                _subTitleTextView.Text = value;
            }
        }

        /// <summary>
        /// Write-only; each assignment rewrites the badge background and the hours line from the
        /// given DTO.
        /// </summary>
        public OrderMethodDTO OrderMethod {
            set {
                // A method not listed here leaves the status text unchanged.
                switch (value.OrderMethod) {
                    case DTO.OrderMethod.Delivery:
                        _statusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_DELIVERY);
                        break;
                    case DTO.OrderMethod.Pickup:
                        _statusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_PICKUP);
                        break;
                    case DTO.OrderMethod.EatIn:
                        _statusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_EATIN);
                        break;
                    case DTO.OrderMethod.TableOrder:
                        _statusTextView.Text = Lang.Get(LangKey.ORDER_METHOD_TABLEORDER);
                        break;
                }

                // Any status other than Open, not only a closed one, gets the closed badge.
                _statusTextView.SetBackgroundResource(
                    ViewExtension.GetDrawableId(
                        (Activity)ItemView.Context,
                        value.Status == OrderMethodStatus.Open
                            ? "open"
                            : "closed"
                    )
                );
                
                // WorkingHours is indexed by DayOfWeek, from Sunday 0 to Saturday 6, so it needs
                // an entry for each day in that order. OpenHour and CloseHour are tick counts; for
                // example, 324,000,000,000 ticks is 09:00 on day one.
                var openHour = new DateTime(value.WorkingHours[(int)DateTime.Now.DayOfWeek].OpenHour);
                var closeHour = new DateTime(value.WorkingHours[(int)DateTime.Now.DayOfWeek].CloseHour);

                // When open and close times are equal, such as both zero, the hours line is left
                // blank instead of showing a zero-length range.
                if (openHour != closeHour) {
                    _workingHourTextView.Text = string.Format("{0} - {1}",
                        openHour.ToString(Lang.Get(LangKey.HOUR_FORMAT)),
                        closeHour.ToString(Lang.Get(LangKey.HOUR_FORMAT))
                    );
                } else {
                    _workingHourTextView.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// The listener gets only the button code, not the row position. Every lookup casts the
        /// view's context to Activity, so the view must belong to one.
        /// </summary>
        public RestaurantCell(View view, Action<int> buttonClickListener) : base(view)
        {
            _titleTextView = view.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "RestaurantCellTitleTextView"));

            _subTitleTextView = view.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "RestaurantCellSubtitleTextView"));

            _statusTextView = view.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "RestaurantCellStatusTextView"));

            _workingHourTextView = view.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "RestaurantCellWorkingHourTextView"));

            _deliveryDistrictsButton = view.FindViewById<Button>(ViewExtension.GetId((Activity)view.Context, "RestaurantCellDeliveryDistrictsButton"));
            _deliveryDistrictsButton.Text = Lang.Get(LangKey.AREAS);
            _deliveryDistrictsButton.Click += (object sender, EventArgs e) => {
                buttonClickListener(1);
            };

            _paymentMethodsButton = view.FindViewById<Button>(ViewExtension.GetId((Activity)view.Context, "RestaurantCellPaymentMethodsButton"));
            _paymentMethodsButton.Text = Lang.Get(LangKey.PAYMENT_METHOD_SHORT);
            _paymentMethodsButton.Click += (object sender, EventArgs e) => {
                buttonClickListener(2);
            };

            _workingHoursButton = view.FindViewById<Button>(ViewExtension.GetId((Activity)view.Context, "RestaurantCellWorkingHoursButton"));
            _workingHoursButton.Text = Lang.Get(LangKey.HOURS);
            _workingHoursButton.Click += (object sender, EventArgs e) => {
                buttonClickListener(3);
            };
        }
    }
}
