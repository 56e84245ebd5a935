/*
 * Collects a feedback message and an email address and submits them through the shop service. The
 * constructor stores the injected services, then sets localized texts and wires the send button.
 * Pressing send validates the fields, shows a waiting dialog and starts the request with a
 * completion callback. The callback hides the dialog, then either confirms and returns to the root
 * page or shows the service's error message.
 */
using System;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : ContentPage
    {
		IWaitingDialog waitingDialog;
		IMessageDialog messageDialog;
        ShopService shopService;
        CompanyService companyService;
        IUserService userService;
        ISessionService sessionService;

        public FeedbackPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService)
        {
            InitializeComponent();
            
			this.waitingDialog = waitingDialog;
			this.messageDialog = messageDialog;
			this.shopService = shopService;
			this.companyService = companyService;
            this.userService = userService;
            this.sessionService = sessionService;
         
            InitializeViewControls();
        }

        void InitializeViewControls()
        {
			Title = Lang.Get(LangKey.FEEDBACK);

			MessageLabel.Text = Lang.Get(LangKey.MESSAGE);
			EmailLabel.Text = Lang.Get(LangKey.EMAIL);

            // A non-empty session token means a signed-in user, so the profile email is filled in
            // and locked, and the address sent is the profile's.
            if (!String.IsNullOrEmpty(userService.SessionToken))
            {
                EmailEntry.Text = userService.Profile.Email;
                EmailEntry.IsEnabled = false;
            }
			SendButton.Text = Lang.Get(LangKey.SEND_ACTION);
			// The handler is attached once, because this method is called only from the
			// constructor.
			SendButton.Clicked += (d, e) => SendFeedback();
        }

        void SendFeedback()
        {
            if (FieldsAreValid())
            {
				waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                
                // The restaurant ID comes from the session's last cart restaurant, and all six
                // byte arguments are zero. The waiting dialog stays open until the callback hides
                // it.
                shopService.SendFeedback(
                    sessionService.LastCartRestaurant.ID,
                    Convert.ToByte(0),
                    Convert.ToByte(0),
                    Convert.ToByte(0),
                    Convert.ToByte(0),
                    Convert.ToByte(0),
                    Convert.ToByte(0),
                    MessageEditor.Text,
                    EmailEntry.Text,
                    HandleSendFeedbackCompleted
                );
			}
        }

        /// <summary>
        /// The checks run in order and only the first failure is reported. For example, a blank
        /// message with a blank email shows only the message warning. Whitespace-only text counts
        /// as empty.
        /// </summary>
        protected bool FieldsAreValid()
		{
            if (String.IsNullOrWhiteSpace(MessageEditor.Text))
			{
                messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.FEEDBACK_STAR_OR_MESSAGE)), Lang.Get(LangKey.OK));
				return false;
			}
            else if (String.IsNullOrWhiteSpace(EmailEntry.Text))
			{
                messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)), Lang.Get(LangKey.OK));
				return false;
			}
            else if (!ValidationHelper.IsValidEmail(EmailEntry.Text))
            {
                messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMAIL_IS_NOT_VALID), Lang.Get(LangKey.OK));

                return false;
            }
			else
				return true;
        }

        void HandleSendFeedbackCompleted(RestResponse<BaseResponse> response)
        {
            // Hiding the dialog, showing messages and navigating are UI work, so all of it is
            // posted to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                waitingDialog.Hide();

                // Success needs a completed status, non-null data and error code 0. Any other
                // outcome, including null data, goes to ShowErrorMessage.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
					messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.FEEDBACK_SENT), Lang.Get(LangKey.OK), () => 
                    {
						// Navigation waits until the user dismisses the confirmation.
						Navigation.PopToRootAsync();
					});
				}
				else
					shopService.ShowErrorMessage(this, response.Data);
			});
        }
    }
}
