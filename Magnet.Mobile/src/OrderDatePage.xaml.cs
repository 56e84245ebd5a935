/*
 * Lets the user choose between an ASAP order and a future order with a date and time. The
 * constructor stores its dependencies, then builds the view: labels, row visibility from the
 * CheckoutOrderDateDTO flags, tap handlers and a preselection based on the saved date. Picking a
 * date loads that date's times into the time picker, and picking a time updates its label. Whether
 * the date/time area is visible is the shared state that marks ASAP versus future. The OK button
 * validates, builds the result, raises OrderDateSelected and pops the page.
 */
using System;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDatePage : ContentPage
    {
        /// <summary>
        /// Carries null for ASAP, or the chosen day combined with the chosen time for a future
        /// order.
        /// </summary>
        public event EventHandler<DateTime?> OrderDateSelected;

        private IMessageDialog _messageDialog;
        private ISessionService _sessionService;
        private CheckoutOrderDateDTO _checkoutOrderDate;
        /// <summary>
        /// Starts as the saved choice, is cleared by AsapSelected, and is overwritten on
        /// confirmation.
        /// </summary>
        private DateTime? _futureOrderDate;

        public OrderDatePage(IMessageDialog messageDialog, ISessionService sessionService, CheckoutOrderDateDTO orderDate, DateTime? futureOrderDate)
        {
            // Must run before InitializeViewControls, which uses the named XAML controls.
            InitializeComponent();

            _messageDialog = messageDialog;
            _sessionService = sessionService;
            _checkoutOrderDate = orderDate;
            _futureOrderDate = futureOrderDate;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.ORDER_DATE);           

            TableLabel.Text = Lang.Get(LangKey.ORDER_DATE);

            AsapOrderLabel.Text = Lang.Get(LangKey.ASAP);
            FutureOrderLabel.Text = Lang.Get(LangKey.FUTURE_ORDER);

            // The same enabled-and-capacity condition decides the default preselection further
            // down.
            AsapOrderFlexLayout.IsVisible = _checkoutOrderDate.IsAsapEnabled && _checkoutOrderDate.IsAsapHasCapacity;
            AsapOrderFlexLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    AsapSelected();
                })
            });

            FutureOrderFlexLayout.IsVisible = _checkoutOrderDate.IsFutureOrderEnabled;
            FutureOrderFlexLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    FutureOrderSelected();
                })
            });

            FutureOrderDateLabel.Text = Lang.Get(LangKey.DATE);
            // The items and the date handler are set before the preselection below, so that the
            // query can search the dates and the selection can fill the time list.
            FutureOrderDatePicker.ItemsSource = _checkoutOrderDate.FutureOrderDates;
            FutureOrderDatePicker.SelectedIndexChanged += FutureOrderDatePicker_SelectedIndexChanged;

            FutureOrderDateStackLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // Tapping anywhere on the row opens the picker through Focus.
                    FutureOrderDatePicker.Focus();
                })
            });

            FutureOrderTimeLabel.Text = Lang.Get(LangKey.TIME);
            FutureOrderTimePicker.SelectedIndexChanged += FutureOrderTimePicker_SelectedIndexChanged;

            FutureOrderTimeStackLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    FutureOrderTimePicker.Focus();
                })
            });

            // Preselection order: a saved date wins over ASAP; without one, ASAP is chosen only
            // when enabled and with capacity, otherwise the future option is forced on.
            if (_futureOrderDate.HasValue)
            {
                FutureOrderSelected();

                // Matches on the calendar day only and ignores the time of day.
                var futureOrderDate =
                    from FutureOrderDateDTO f in FutureOrderDatePicker.ItemsSource
                    where f.Date.Date == _futureOrderDate.Value.Date
                    select f;

                // Setting SelectedItem raises SelectedIndexChanged. Its handler loads this date's
                // Times into the time picker, so the time can be selected next.
                FutureOrderDatePicker.SelectedItem = futureOrderDate.SingleOrDefault();

                // If the saved date is no longer among FutureOrderDates, SingleOrDefault returns
                // null here and the time is left unset. Time matching is exact, so a saved time
                // absent from the list leaves the time unset.
                if (futureOrderDate.SingleOrDefault() != null)
                    FutureOrderTimePicker.SelectedItem =
                        (from x in futureOrderDate.SingleOrDefault().Times
                         where x == _futureOrderDate.Value.TimeOfDay
                         select x).SingleOrDefault();
            }
            else
            {
                // With no saved date, ASAP is the default only if it is offered. Otherwise the
                // future option is the only visible choice.
                if (_checkoutOrderDate.IsAsapEnabled && _checkoutOrderDate.IsAsapHasCapacity)
                    AsapSelected();
                else
                    FutureOrderSelected();
            }

            FutureOrderDoneButton.Text = Lang.Get(LangKey.OK);

            FutureOrderDoneButton.Clicked += (s, e) => 
            {
                if (FieldsAreValid())
                {
                    // A hidden picker area means ASAP is the current choice.
                    if (!FutureOrderDateTimePickerStackLayout.IsVisible)
                    {
                        _futureOrderDate = null;
                    }
                    else
                    {
                        var futureOrderDate = (FutureOrderDateDTO)FutureOrderDatePicker.SelectedItem;
                        // FieldsAreValid has already rejected a null time while this area is
                        // visible, so the unboxing never sees null here.
                        var futureOrderTime = (TimeSpan)FutureOrderTimePicker.SelectedItem;
                        // Keeps only the day of the entry's Date and adds the picked time. For
                        // example, an entry carrying 10:00 and a pick of 18:30 gives that day at
                        // 18:30.
                        _futureOrderDate = futureOrderDate.Date.Date.Add(futureOrderTime);
                    }

                    OnOrderDateSelected(_futureOrderDate);

                    // The event fires before the page is popped. PopAsync is not awaited.
                    Navigation.PopAsync();
                }
            };
        }

        private void FutureOrderDatePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedDate = (FutureOrderDateDTO)FutureOrderDatePicker.ItemsSource[FutureOrderDatePicker.SelectedIndex];

            // Compares against the device's local date to label the choice as today or tomorrow.
            // Any other date uses the company's short date format.
            if (selectedDate.Date.Date == DateTime.Now.Date)
            {
                FutureOrderDateLabel.Text = Lang.Get(LangKey.TODAY);
            }
            else if (selectedDate.Date.Date == DateTime.Now.Date.AddDays(1))
            {
                FutureOrderDateLabel.Text = Lang.Get(LangKey.TOMORROW);
            }
            else
            {
                FutureOrderDateLabel.Text = selectedDate.Date.ToString(_sessionService.Company.DateTimeFormat.ShortDateFormat);
            }

            // A new date replaces the time list and clears the selection, so a time from a
            // different day cannot stay selected.
            FutureOrderTimePicker.ItemsSource = selectedDate.Times;
            FutureOrderTimePicker.SelectedItem = null;

            FutureOrderTimeLabel.IsVisible = true;
        }

        private void FutureOrderTimePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast is to a nullable type so that a cleared selection gives null and the label
            // goes back to its prompt.
            var selectedTime = (TimeSpan?)FutureOrderTimePicker.SelectedItem;

            if (!selectedTime.HasValue)
                FutureOrderTimeLabel.Text = Lang.Get(LangKey.TIME);
            else
                FutureOrderTimeLabel.Text = new DateTime().Add(selectedTime.Value).ToString(_sessionService.Company.DateTimeFormat.ShortTimeFormat);
        }

        public void OnOrderDateSelected(DateTime? orderDate)
        {
            // Does nothing when there is no subscriber.
            OrderDateSelected?.Invoke(this, orderDate);
        }

        private void AsapSelected()
        {
            // Clearing here makes a later confirmation report ASAP as null.
            _futureOrderDate = null;

            AsapOrderImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxchecked.png");
            FutureOrderImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxnull.png");

            // Other code reads this visibility as the current choice.
            FutureOrderDateTimePickerStackLayout.IsVisible = false;
        }

        private void FutureOrderSelected()
        {
            AsapOrderImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxnull.png");
            FutureOrderImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxchecked.png");

            // Leaves _futureOrderDate and both picker selections as they were, so switching back
            // to this option restores the previous choice.
            FutureOrderDateTimePickerStackLayout.IsVisible = true;
        }

        protected bool FieldsAreValid()
        {
            // These checks apply only to a future order. The date is checked before the time, so
            // at most one warning is shown per tap.
            if (FutureOrderDateTimePickerStackLayout.IsVisible && FutureOrderDatePicker.SelectedItem == null)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.DATE)), Lang.Get(LangKey.OK));
                return false;
            }

            if (FutureOrderDateTimePickerStackLayout.IsVisible && FutureOrderTimePicker.SelectedItem == null)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.TIME)), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }
    }
}
