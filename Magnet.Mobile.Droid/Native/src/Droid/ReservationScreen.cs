/*
 * Collects a table reservation: the user picks a date and time in platform picker dialogs and a
 * party size of 1 to 20 from a spinner, then types a phone number and an optional note. OnCreate
 * resolves dialogs and services from the container and sets the layout, then ViewDidLoad wires up
 * the controls. Pressing save runs FieldsAreValid, then sends the combined date and time to the
 * shop service with a completion callback. That callback hides the waiting dialog and either
 * confirms and returns to the home screen or shows the service's error.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class ReservationScreen : BaseScreen
	{
		private IMessageDialog _messageDialog;
		private IWaitingDialog _waitingDialog;
		private ShopService _shopService;
		private IUserService _userService;
		private Button _dateButton;
		private Button _timeButton;
		private Spinner _numberOfPeopleSpinner;
		private TextView _countryPhoneCodeTextView;
		private EditText _phoneEditText;
		private EditText _noteEditText;
		private Button _saveButton;
		/// <summary>
		/// Both stay null until the matching picker is confirmed. FieldsAreValid relies on that to
		/// detect a missing date or time, and MakeReservation reads .Value only after that check.
		/// </summary>
		private DateTime? _reservationDate = null;
		private TimeSpan? _reservationTime = null;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_messageDialog = Container.Resolve<IMessageDialog>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_shopService = Container.Resolve<ShopService>();
			_userService = Container.Resolve<IUserService>();

			Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));

			SetContentView(Resource.Layout.reservation_screen);

			// Must come after SetContentView, because InitializeViewControls looks up views in the
			// loaded layout.
			ViewDidLoad();
		}

		public void ViewDidLoad()
		{
			Title = Lang.Get(LangKey.RESERVATION);

			InitializeViewControls();
		}

		private void InitializeViewControls()
		{
			_dateButton = FindViewById<Button>(Resource.Id.ReservationDateButton);
			_dateButton.Text = Lang.Get(LangKey.DATE);
			_dateButton.Click += delegate
			{
				// The picker opens on today. Android numbers months from zero, hence Month - 1.
				var datePickerDialog = new DatePickerDialog(this, delegate (object s, DatePickerDialog.DateSetEventArgs e)
				{
					_reservationDate = DateTime.SpecifyKind(e.Date, DateTimeKind.Local).ToLocalTime();
					_dateButton.Text = _reservationDate.Value.ToString(Lang.Get(LangKey.LONG_DATE_FORMAT));
				}, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);

				datePickerDialog.Show();
			};

			_timeButton = FindViewById<Button>(Resource.Id.ReservationTimeButton);
			_timeButton.Text = Lang.Get(LangKey.TIME);
			_timeButton.Click += delegate
			{
				// The picker opens on the next full hour: at 14:25 the code adds 35 minutes,
				// giving 15:00. The last argument selects 24-hour mode.
				var timePickerDialog = new TimePickerDialog(this, delegate (object s, TimePickerDialog.TimeSetEventArgs e)
				{
					_reservationTime = new TimeSpan(e.HourOfDay, e.Minute, 0);
					// The TimeSpan is added to a fixed base date only so it can be formatted with
					// the DateTime pattern from HOUR_FORMAT.
					_timeButton.Text = new DateTime(2000, 1, 1).Add(_reservationTime.Value).ToString(Lang.Get(LangKey.HOUR_FORMAT));
				}, DateTime.Now.AddMinutes(60 - DateTime.Now.Minute).Hour, DateTime.Now.AddMinutes(60 - DateTime.Now.Minute).Minute, true);

				timePickerDialog.Show();
			};

			_numberOfPeopleSpinner = FindViewById<Spinner>(Resource.Id.ReservationNumberOfPeopleSpinner);
			// Index 0 holds the prompt and indexes 1 to 20 hold the counts, so the selected
			// position equals the party size and position 0 means nothing was chosen.
			string[] numberOfPeopleItems = new string[21];
			numberOfPeopleItems[0] = Lang.Get(LangKey.NUMBER_OF_PEOPLE);
			for (int i = 1; i < 21; ++i)
			{
				numberOfPeopleItems[i] = i.ToString();
			}

			ArrayAdapter<string> numberOfPeopleAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, numberOfPeopleItems);
			numberOfPeopleAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			_numberOfPeopleSpinner.Adapter = numberOfPeopleAdapter;

			_countryPhoneCodeTextView = FindViewById<TextView>(Resource.Id.ReservationCountryPhoneCodeTextView);
			// The country dialling code is shown beside the phone field with a leading plus; only
			// the typed text is sent as the phone number.
			_countryPhoneCodeTextView.Text = string.Format("+{0}", SessionService.Company.Country.PhoneCode);

			_phoneEditText = FindViewById<EditText>(Resource.Id.ReservationPhoneEditText);
			_phoneEditText.Hint = Lang.Get(LangKey.PHONE);

			_noteEditText = FindViewById<EditText>(Resource.Id.ReservationNoteEditText);
			_noteEditText.Hint = Lang.Get(LangKey.YOUR_NOTE);

			_saveButton = FindViewById<Button>(Resource.Id.ReservationSaveButton);
			_saveButton.Text = Lang.Get(LangKey.SAVE);
			_saveButton.Click += delegate
			{
				MakeReservation();
			};
		}

		private void MakeReservation()
		{
			if (FieldsAreValid())
			{
				// The waiting dialog stays up until HandleMakeReservationCompleted hides it on
				// completion.
				_waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
				// The picked day plus the time span gives the full reservation moment, e.g. that
				// day plus 19:30 gives that day at 19:30. Spinner positions 1 to 20 fit in a byte.
				_shopService.MakeReservation(SessionService.LastCartRestaurant.ID, _reservationDate.Value.Add(_reservationTime.Value), Convert.ToByte(_numberOfPeopleSpinner.SelectedItemPosition), _phoneEditText.Text, _noteEditText.Text, HandleMakeReservationCompleted);
			}
		}

		/// <summary>
		/// Checks the fields in a fixed order and stops at the first failure, showing a warning for
		/// that field and returning false. Returns true only when every check passes.
		/// </summary>
		protected bool FieldsAreValid()
		{
			if (!_reservationDate.HasValue)
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.DATE)), Lang.Get(LangKey.OK));
				return false;
			}
			if (!_reservationTime.HasValue)
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.TIME)), Lang.Get(LangKey.OK));
				return false;
			}
			if (_numberOfPeopleSpinner.SelectedItemPosition == 0)
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NUMBER_OF_PEOPLE)), Lang.Get(LangKey.OK));
				return false;
			}
			if (!ValidationHelper.IsValidNumberOfPeople(_numberOfPeopleSpinner.SelectedItemPosition.ToString()))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.RESERVATION_NUMBER_OF_PEOPLE_IS_NOT_VALID), Lang.Get(LangKey.OK));
				return false;
			}
			if (string.IsNullOrEmpty(_phoneEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PHONE)), Lang.Get(LangKey.OK));
				return false;
			}
			// The phone format is checked only when the company's country defines a regular
			// expression; otherwise any non-empty text passes.
			if (SessionService.Company.Country.PhoneRegEx != null && !ValidationHelper.IsValidPhoneNumber(SessionService.Company.Country.PhoneRegEx, _phoneEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));
				return false;
			}

			return true;
		}

		private void HandleMakeReservationCompleted(RestResponse<BaseResponse> response)
		{
			// Hiding the dialog, showing messages and navigating are all marshalled onto the UI
			// thread.
			RunOnUiThread(() =>
			{
				_waitingDialog.Hide();

				// Success needs a completed transport, a response body and an ErrorCode of 0. Any
				// other case, including a null body, goes to the service's error display.
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					_messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.RESERVATION_REQUEST_SENT), Lang.Get(LangKey.OK), delegate
					{
						var intent = new Intent(this, Container.ResolveType<SliderHomeScreen>());
						// ClearTop reuses an existing home screen instance and closes the
						// activities above it, including this one.
						intent.AddFlags(ActivityFlags.ClearTop);
						StartActivity(intent);
					});
				}
				else
				{
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}
	}
}
