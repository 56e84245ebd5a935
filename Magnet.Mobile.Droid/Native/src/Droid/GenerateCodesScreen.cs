using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using ZXing.Common;
using ZXing.Mobile;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	/// <summary>
	/// Code generation screen.
	/// </summary>
	[Activity]
	public class GenerateCodesScreen : BaseScreen
    {
		/// <summary>
		/// The waiting dialog.
		/// </summary>
		private IWaitingDialog _waitingDialog;

		/// <summary>
		/// The message dialog.
		/// </summary>
		private IMessageDialog _messageDialog;

        /// <summary>
        /// The shop service.
        /// </summary>
		private ShopService _shopService;

		/// <summary>
		/// The user service.
		/// </summary>
		private IUserService _userService;

		/// <summary>
		/// The code hint text view.
		/// </summary>
		private TextView _codeHintTextView;

		/// <summary>
		/// The code image view.
		/// </summary>
		private ImageView _codeImageView;

		/// <summary>
		/// The code text view.
		/// </summary>
		private TextView _codeTextView;

		/// <summary>
		/// Raises the create event.
		/// </summary>
		/// <param name="bundle">Bundle.</param>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_messageDialog = Container.Resolve<IMessageDialog>();
			_shopService = Container.Resolve<ShopService>();
			_userService = Container.Resolve<IUserService>();

			SetContentView(Resource.Layout.generate_code_screen);

			this.InitializeScreen();
			this.InitializeViewControls();
		}

		/// <summary>
		/// Initializes the screen.
		/// </summary>
		public void InitializeScreen()
        {
			this.Title = Lang.Get(LangKey.QR_CODE);
        }

		/// <summary>
		/// Initializes the view controls.
		/// </summary>
		private void InitializeViewControls()
		{
			this._codeHintTextView = FindViewById<TextView>(Resource.Id.GenerateCodeScreenCodeHintTextView);
			this._codeHintTextView.Text = Lang.Get(LangKey.LOYALTY_QRCODE_HINT);
			// The hint, image and text stay hidden until a code has been fetched.
			this._codeHintTextView.Visibility = ViewStates.Invisible;

			this._codeImageView = FindViewById<ImageView>(Resource.Id.GenerateCodeScreenCodeImageView);
			this._codeImageView.Visibility = ViewStates.Invisible;

			this._codeTextView = FindViewById<TextView>(Resource.Id.GenerateCodeScreenCodeTextView);
			this._codeTextView.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Raises the resume event.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			// The code is fetched again on every resume.
			this.GenerateCode();
		}

		/// <summary>
		/// Generates the code.
		/// </summary>
		private void GenerateCode()
		{
			_waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
			_shopService.GenerateCode(this.HandleGenerateCodeCompleted);
		}

		/// <summary>
		/// Handles the generate code completed.
		/// </summary>
		/// <param name="response">Response.</param>
		private void HandleGenerateCodeCompleted(RestResponse<BaseResponse<String>> response)
		{
			this.RunOnUiThread(() =>
			{
				// The waiting dialog is hidden on both success and failure.
				_waitingDialog.Hide();

				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					this._codeHintTextView.Visibility = ViewStates.Visible;

					// A 600 by 600 pixel QR code with a narrow quiet zone of two and no text drawn
					// under it.
					BarcodeWriter barcodeWriter = new BarcodeWriter()
					{
						Format = ZXing.BarcodeFormat.QR_CODE,
						Options = new EncodingOptions()
						{
							Width = 600,
							Height = 600,
                            Margin = 2,
                            PureBarcode = true
						}
					};
                    this._codeImageView.Visibility = ViewStates.Visible;
					this._codeImageView.SetImageBitmap(barcodeWriter.Write(response.Data.Data));
					// The text is shown under the image as well, so the code can be read without a
					// scanner.
					this._codeTextView.Text = response.Data.Data;
					this._codeTextView.Visibility = ViewStates.Visible;
                }
                else
				{
					// On failure the hint is already visible and the code views stay hidden.
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}
	}
}
