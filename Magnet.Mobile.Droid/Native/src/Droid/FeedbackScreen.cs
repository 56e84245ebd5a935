/*
 * Collects six star ratings, a message and an e-mail address, checks them, and posts them through
 * ShopService for the last cart's restaurant. OnCreate resolves the services, sets the layout and
 * then calls ViewDidLoad, which labels the controls and wires the send button. SendFeedback runs
 * FieldsAreValid, shows the waiting dialog and starts the request. HandleSendFeedbackCompleted
 * hides that dialog on the UI thread and then either returns to the home screen or shows the
 * error.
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
    /// <summary>
    /// Sends a rating of six titles, a message and an e-mail address as feedback on the restaurant
    /// that the caller put in SessionService.LastCartRestaurant.
    /// </summary>
    [Activity]
    public class FeedbackScreen : BaseScreen
    {
        /// <summary>
        /// Resolved in OnCreate before the controls are set up, since InitializeViewControls and
        /// the send path both use them.
        /// </summary>
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;

        /// <summary>
        /// Looked up once in InitializeViewControls and read only when feedback is sent.
        /// </summary>
        private RatingBar _tasteRatingBar;
        private RatingBar _presentationRatingBar;
        private RatingBar _employeeRatingBar;
        private RatingBar _speedRatingBar;
        private RatingBar _priceRatingBar;
        private RatingBar _cleanlinessRatingBar;
        private EditText _messageEditText;
        private EditText _emailEditText;
        private Button _sendButton;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            // The layout must be set before ViewDidLoad, because FindViewById finds nothing until
            // it is.
            SetContentView(Resource.Layout.feedback_screen);

            ViewDidLoad();
        }

        /// <summary>
        /// Public and separate from OnCreate; it expects the content view and the services to be in
        /// place already.
        /// </summary>
        public void ViewDidLoad() {
            Title = Lang.Get(LangKey.FEEDBACK);
            InitializeViewControls();
        }

        private void InitializeViewControls() {
            FindViewById<TextView>(Resource.Id.FeedbackScreenTasteTextView).Text = Lang.Get(LangKey.FEEDBACK_TASTE);
            FindViewById<TextView>(Resource.Id.FeedbackScreenPresentationTextView).Text = Lang.Get(LangKey.FEEDBACK_PRESENTATION);
            FindViewById<TextView>(Resource.Id.FeedbackScreenEmployeeTextView).Text = Lang.Get(LangKey.FEEDBACK_EMPLOYEE);
            FindViewById<TextView>(Resource.Id.FeedbackScreenSpeedTextView).Text = Lang.Get(LangKey.FEEDBACK_SPEED);
            FindViewById<TextView>(Resource.Id.FeedbackScreenPriceTextView).Text = Lang.Get(LangKey.FEEDBACK_PRICE);
            FindViewById<TextView>(Resource.Id.FeedbackScreenCleanlinessTextView).Text = Lang.Get(LangKey.FEEDBACK_CLEANLINESS);
            FindViewById<TextView>(Resource.Id.FeedbackScreenMessageTextView).Text = Lang.Get(LangKey.MESSAGE);
            FindViewById<TextView>(Resource.Id.FeedbackScreenEmailTextView).Text = Lang.Get(LangKey.EMAIL);

            _tasteRatingBar = FindViewById<RatingBar>(Resource.Id.FeedbackScreenTasteRatingBar);
            _presentationRatingBar = FindViewById<RatingBar>(Resource.Id.FeedbackScreenPresentationRatingBar);
            _employeeRatingBar = FindViewById<RatingBar>(Resource.Id.FeedbackScreenEmployeeRatingBar);
            _speedRatingBar = FindViewById<RatingBar>(Resource.Id.FeedbackScreenSpeedRatingBar);
            _priceRatingBar = FindViewById<RatingBar>(Resource.Id.FeedbackScreenPriceRatingBar);
            _cleanlinessRatingBar = FindViewById<RatingBar>(Resource.Id.FeedbackScreenCleanlinessRatingBar);
            _messageEditText = FindViewById<EditText>(Resource.Id.FeedbackScreenMessageEditText);
            _emailEditText = FindViewById<EditText>(Resource.Id.FeedbackScreenEmailEditText);

            // A signed-in user sends with the profile's address, which cannot be changed here.
            if (!string.IsNullOrEmpty(_userService.SessionToken)) {
                _emailEditText.Text = _userService.Profile.Email;
                _emailEditText.Enabled = false;
            }

            _sendButton = FindViewById<Button>(Resource.Id.FeedbackScreenSendButton);
            _sendButton.Text = Lang.Get(LangKey.SEND_ACTION);
            // Each tap validates again, so a refused field can be corrected and the button pressed
            // once more.
            _sendButton.Click += delegate {
                SendFeedback();
            };
        }

        private void SendFeedback() {
            if (FieldsAreValid()) {
                // Shown only after validation passes, and hidden in HandleSendFeedbackCompleted on
                // either outcome. Convert.ToByte rounds each float rating to the nearest whole
                // star, with halves going to the even value, so 2.5 gives 2 and 3.5 gives 4.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                // Each rating is the number of stars given, 0 when the title was not rated.
                _shopService.SendFeedback(
                    SessionService.LastCartRestaurant.ID,
                    Convert.ToByte(_tasteRatingBar.Rating),
                    Convert.ToByte(_presentationRatingBar.Rating),
                    Convert.ToByte(_employeeRatingBar.Rating),
                    Convert.ToByte(_speedRatingBar.Rating),
                    Convert.ToByte(_priceRatingBar.Rating),
                    Convert.ToByte(_cleanlinessRatingBar.Rating),
                    _messageEditText.Text,
                    _emailEditText.Text,
                    HandleSendFeedbackCompleted
                );
            }
        }

        /// <summary>
        /// Checks stop at the first failure: the message, then an empty e-mail, then its format.
        /// </summary>
        protected bool FieldsAreValid() {
            // Whitespace-only text counts as empty, so a message made only of spaces is refused.
            if (string.IsNullOrWhiteSpace(_messageEditText.Text)) {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.FEEDBACK_STAR_OR_MESSAGE)), Lang.Get(LangKey.OK));
                return false;
            }
            // For a signed-in user this is the profile address filled in earlier, so that address
            // goes through the same checks.
            if (string.IsNullOrWhiteSpace(_emailEditText.Text)) {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)), Lang.Get(LangKey.OK));
                return false;
            }
            if (!ValidationHelper.IsValidEmail(_emailEditText.Text)) {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMAIL_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            // Reached only when all three checks pass; no dialog is shown in that case.
            return true;
        }

        private void HandleSendFeedbackCompleted(RestResponse<BaseResponse> response) {
            // The completion may arrive off the UI thread, so the dialog and navigation work is
            // posted to it.
            RunOnUiThread(() => {
                _waitingDialog.Hide();
                // Success needs all three: a completed transport, a parsed body and an ErrorCode
                // of 0. A completed response that carries error code 1 therefore takes the else
                // branch.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    _messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.FEEDBACK_SENT), Lang.Get(LangKey.OK), delegate {
                        // ClearTop returns to the home screen and drops the screens above it,
                        // this one included.
                        var intent = new Intent(this, Container.ResolveType<SliderHomeScreen>());
                        intent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(intent);
                    });
                } else {
                    // response.Data is passed on as it is and may be null here, since a missing
                    // body also leads to this branch.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
