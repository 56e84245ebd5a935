/*
 * Builds a table-reservation form in which labels act as tap targets that open pickers for branch,
 * date, time and party size, alongside phone and note entries. The picker handlers copy each
 * choice into its label, keep the chosen date and time in nullable fields, and re-raise the choice
 * through public events. On save, FieldsAreValid checks the inputs in a fixed order and stops at
 * the first problem. Only then is the request sent through ShopService, with a waiting dialog
 * shown until the callback reports success or an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationPage : ContentPage
    {
        #region Variables
        /// <summary>
        /// Dialog and service dependencies arrive through the constructor and are stored before any
        /// control is set up.
        /// </summary>
        IMessageDialog _messageDialog;
        IWaitingDialog _waitingDialog;

        ISessionService _sessionService;
        ShopService _shopService;
        IUserService _userService;

        /// <summary>
        /// Both stay null until the user picks a value. FieldsAreValid checks _selectedDate, while
        /// _selectedTime is set only by the time picker's index handler.
        /// </summary>
        DateTime? _selectedDate;
        TimeSpan? _selectedTime;

        #endregion

        #region Events
        public event EventHandler<RestaurantDTO> RestaurantSelected;
        public event EventHandler<DateTime> ReservationDateSelected;
        public event EventHandler<string> ReservationTimeSelected;
        public event EventHandler<string> ReservationPeopleNumberSelected;
        #endregion

        #region Properties
        /// <summary>
        /// Reads straight from the picker, so it is null until a branch is chosen.
        /// </summary>
        private RestaurantDTO _selectedRestaurant
        {
            get { return RestaurantPicker.SelectedItem as RestaurantDTO; }
        }

        /// <summary>
        /// Adds the time-of-day ticks to the chosen day at midnight. For example, a day plus the
        /// 19:30 slot gives that day at 19:30. Accessing .Value throws if either field is null, so
        /// read this only after validation has passed.
        /// </summary>
        private DateTime _reservationDate
        {
            get
            {
                DateTime reservationDate = _selectedDate.Value.Date;
                return reservationDate.AddTicks(_selectedTime.Value.Ticks);
            }
        }

        /// <summary>
        /// Maps each half-hour slot to the text the time picker shows. The picker's index is turned
        /// back into a key by its position in this dictionary.
        /// </summary>
        private Dictionary<TimeSpan, string> _timeList = new Dictionary<TimeSpan, string>();
        #endregion

        /// <summary>
        /// The dependencies must be assigned before InitializeViewControls runs, because that
        /// method reads _sessionService.Company.
        /// </summary>
        public ReservationPage(IMessageDialog messageDialog, IWaitingDialog waitingDialog, ISessionService sessionService, ShopService shopService, IUserService userService)
        {
            InitializeComponent();

            _messageDialog = messageDialog;
            _waitingDialog = waitingDialog;
            _sessionService = sessionService;
            _shopService = shopService;
            _userService = userService;


            Title = Lang.Get(LangKey.RESERVATION);
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            // Only restaurants with reservations enabled are offered. ToList takes a snapshot, so
            // later changes to the company's list do not reach the picker.
            RestaurantPicker.ItemsSource = _sessionService.Company.Restaurants.Where(x => x.IsReservationEnabled).ToList();

            // Past days cannot be picked. Today stays selectable, and any of its half-hour slots
            // can still be chosen. The picker's date is the chosen local day, kept as it is.
            ReservationDatePicker.MinimumDate = DateTime.Now;
            // The first of two DateSelected subscriptions. This one records the value, and the
            // handler attached further down also updates the label and raises
            // ReservationDateSelected.
            ReservationDatePicker.DateSelected += (s, e) => {
                _selectedDate = e.NewDate;
                SelectDateValueLabel.Text = _selectedDate.Value.ToShortDateString();
            };

            // Generates 48 slots, from i = 0 (00:00) to i = 47 (23:30). For example, i = 3 gives
            // 90 minutes, shown as "01:30".
            for (int i = 0; i < 48; i++)
            {
                TimeSpan time = TimeSpan.FromMinutes(i * 30);
                _timeList.Add(time, time.ToString(@"hh\:mm"));
            }

            ReservationTimePicker.ItemsSource = _timeList.Values.ToList();
            ReservationTimePicker.SelectedIndexChanged += (s, e) =>
            {
                // Maps the picker's position back to the TimeSpan key. The label and the event are
                // handled separately in ReservationTimePicker_SelectedIndexChanged.
                _selectedTime = _timeList.ElementAt(ReservationTimePicker.SelectedIndex).Key;
            };

            // Slot 0 holds the localized prompt text and slots 1 to 20 hold the digits. Choosing
            // the prompt fails the int.TryParse check in FieldsAreValid, so it counts as no
            // selection.
            string[] peopleCount = new string[21];
            peopleCount[0] = Lang.Get(LangKey.NUMBER_OF_PEOPLE);
            for (int i = 1; i < 21; i++)
            {
                peopleCount[i] = i.ToString();
            }

            PeopleNumberPicker.ItemsSource = peopleCount;

            SelectRestaurantLabel.Text = Lang.Get(LangKey.BRANCH);
            SelectDateLabel.Text = Lang.Get(LangKey.DATE);
            SelectTimeLabel.Text = Lang.Get(LangKey.TIME);
            SelectPeopleCountLabel.Text = Lang.Get(LangKey.NUMBER_OF_PEOPLE);
            MobileLabel.Text = Lang.Get(LangKey.PHONE);
            NotesLabel.Text = Lang.Get(LangKey.YOUR_NOTE);

            SelectRestaurantValueLabel.Text = Lang.Get(LangKey.PLEASE_SELECT);
            SelectDateValueLabel.Text = Lang.Get(LangKey.PLEASE_SELECT);
            SelectTimeValueLabel.Text = Lang.Get(LangKey.PLEASE_SELECT);
            SelectPeopleCountValueLabel.Text = Lang.Get(LangKey.PLEASE_SELECT);

            SaveButton.Text = Lang.Get(LangKey.SAVE);
            // Saving does nothing beyond validation until every check in FieldsAreValid passes.
            SaveButton.Clicked += (d, e) =>
            {
                MakeReservation();
            };

            RestaurantPicker.SelectedIndexChanged += RestaurantPicker_SelectedIndexChanged;
            // Tapping the value label opens the picker through Focus, so the label works as the
            // visible control.
            SelectRestaurantValueLabel.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => RestaurantPicker.Focus()) });

            ReservationDatePicker.DateSelected += ReservationDatePicker_SelectedIndexChanged;
            // A tap marks the picker's current day as chosen before the picker opens. DateSelected
            // fires only when the date changes, so confirming the preselected day would otherwise
            // leave _selectedDate empty.
            SelectDateValueLabel.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() =>
            {
                _selectedDate = ReservationDatePicker.Date;
                SelectDateValueLabel.Text = _selectedDate.Value.ToShortDateString();
                ReservationDatePicker.Focus();
            }) });

            ReservationTimePicker.SelectedIndexChanged += ReservationTimePicker_SelectedIndexChanged;
            SelectTimeValueLabel.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => ReservationTimePicker.Focus()) });


            PeopleNumberPicker.SelectedIndexChanged += PeopleNumberPicker_SelectedIndexChanged;
            SelectPeopleCountValueLabel.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => PeopleNumberPicker.Focus()) });
        }

        /// <summary>
        /// A null SelectedItem can occur when the selection is cleared. In that case the label and
        /// event are left untouched.
        /// </summary>
        private void RestaurantPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedRestaurant = RestaurantPicker.SelectedItem as RestaurantDTO;
            if (selectedRestaurant != null)
            {
                SelectRestaurantValueLabel.Text = selectedRestaurant.Name;
                OnRestaurantSelected(selectedRestaurant);
            }
        }

        /// <summary>
        /// Runs after the earlier DateSelected lambda, because handlers run in the order they were
        /// subscribed. By then _selectedDate already holds the new date.
        /// </summary>
        private void ReservationDatePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedDate = ReservationDatePicker.Date;
            SelectDateValueLabel.Text = selectedDate.ToShortDateString();
            OnReservatioDateSelected(selectedDate);
        }

       
        private void ReservationTimePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedTime = ReservationTimePicker.SelectedItem as string;
            if (selectedTime != null)
            {
                SelectTimeValueLabel.Text = selectedTime;
                OnReservationTimeSelected(selectedTime);
            }
        }

        private void PeopleNumberPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedReservationPeopleNumber = PeopleNumberPicker.SelectedItem as string;
            if (selectedReservationPeopleNumber != null)
            {
                SelectPeopleCountValueLabel.Text = selectedReservationPeopleNumber;
                OnReservatioPoepleNumberSelected(selectedReservationPeopleNumber);
            }
        }

        /// <summary>
        /// These raisers are public and use null-conditional invoke, so calling them with no
        /// subscribers is harmless. They pass values exactly as the pickers supplied them,
        /// including the time and party size as strings.
        /// </summary>
        public void OnRestaurantSelected(RestaurantDTO restaurant)
        {
            RestaurantSelected?.Invoke(this, restaurant);
        }

        public void OnReservatioDateSelected(DateTime selectedDate)
        {
            ReservationDateSelected?.Invoke(this, selectedDate);
        }

        public void OnReservationTimeSelected(string selectedTime)
        {
            ReservationTimeSelected?.Invoke(this, selectedTime);
        }

        public void OnReservatioPoepleNumberSelected(string peopleNumber)
        {
            ReservationPeopleNumberSelected?.Invoke(this, peopleNumber);
        }

        /// <summary>
        /// The waiting dialog is shown before the asynchronous call and is hidden only in
        /// HandleMakeReservationCompleted. Convert.ToByte is given a string already checked to
        /// parse as 1 to 20, which fits in a byte.
        /// </summary>
        private void MakeReservation()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                _shopService.MakeReservation(_selectedRestaurant.ID, _reservationDate, Convert.ToByte(PeopleNumberPicker.SelectedItem), MobileEntry.Text,
                    NotesEntry.Text, response =>
                    {
                        HandleMakeReservationCompleted(response);
                    });
            }
        }

        /// <summary>
        /// The checks run in this order: branch, date, time, party size present, party size rule,
        /// phone present, then phone pattern. Each failure shows one warning and returns false, so
        /// the user sees only the first problem.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (_selectedRestaurant == null)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.ERROR_BRANCH_SELECTION), Lang.Get(LangKey.TIME)), Lang.Get(LangKey.OK));
                return false;
            }

            if (!_selectedDate.HasValue)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.DATE)), Lang.Get(LangKey.OK));
                return false;
            }

            if (ReservationTimePicker.SelectedItem == null)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.TIME)), Lang.Get(LangKey.OK));
                return false;
            }

            // Catches a missing selection, the non-numeric prompt in slot 0, and a zero value
            // before the stricter rule check below.
            if (PeopleNumberPicker.SelectedItem == null || !int.TryParse((string)PeopleNumberPicker.SelectedItem, out int peopleNumber) || peopleNumber == 0)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NUMBER_OF_PEOPLE)), Lang.Get(LangKey.OK));
                return false;
            }

            if (!ValidationHelper.IsValidNumberOfPeople(PeopleNumberPicker.SelectedItem.ToString()))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.RESERVATION_NUMBER_OF_PEOPLE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            if (string.IsNullOrEmpty(MobileEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PHONE)), Lang.Get(LangKey.OK));
                return false;
            }

            // The phone pattern comes from the company's country in the session, so what counts as
            // a valid number depends on that configuration.
            if (!ValidationHelper.IsValidPhoneNumber(_sessionService.Company.Country.PhoneRegEx, MobileEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The service callback may run off the UI thread, so all dialog and navigation work is
        /// marshalled onto the main thread.
        /// </summary>
        private void HandleMakeReservationCompleted(RestResponse<BaseResponse> response)
        {
            Device.BeginInvokeOnMainThread
            (
                () =>
                {
                    _waitingDialog.Hide();
                    // Success needs all three conditions: a completed transport status, a non-null
                    // body, and ErrorCode 0. Any other outcome, including a null body, goes to
                    // ShopService's error display.
                    if (response.ResponseStatus == global::Magnet.Mobile.RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                    {
                        _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.RESERVATION_REQUEST_SENT), Lang.Get(LangKey.OK), () =>
                        {
                            // Navigation to a HomePage resolved from the container happens only
                            // after the user dismisses the confirmation dialog.
                            Navigation.PushAsync(Container.Resolve<HomePage>());
                        });
                    }
                    else
                    {
                        _shopService.ShowErrorMessage(this, response.Data);
                    }
                }
            );
        }
    }
}
