#pragma warning disable 1591

namespace Magnet.Mobile.Droid.TorviRa
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::Magnet.Mobile.Resource.String.library_name = global::Magnet.Mobile.Droid.TorviRa.Resource.String.library_name;
			global::Magnet.Mobile.Droid.Resource.Drawable.actionbar_bg = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.actionbar_bg;
			global::Magnet.Mobile.Droid.Resource.Drawable.address_item = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.address_item;
			global::Magnet.Mobile.Droid.Resource.Drawable.arrow = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.arrow;
			global::Magnet.Mobile.Droid.Resource.Drawable.blue_button = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.blue_button;
			global::Magnet.Mobile.Droid.Resource.Drawable.closed = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.closed;
			global::Magnet.Mobile.Droid.Resource.Drawable.darkblue_button = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.darkblue_button;
			global::Magnet.Mobile.Droid.Resource.Drawable.darkgreen_button = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.darkgreen_button;
			global::Magnet.Mobile.Droid.Resource.Drawable.delivery_type_bg = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.delivery_type_bg;
			global::Magnet.Mobile.Droid.Resource.Drawable.empty_cart = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.empty_cart;
			global::Magnet.Mobile.Droid.Resource.Drawable.form_bg = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.form_bg;
			global::Magnet.Mobile.Droid.Resource.Drawable.icon = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.icon;
			global::Magnet.Mobile.Droid.Resource.Drawable.lightgrey_button = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.lightgrey_button;
			global::Magnet.Mobile.Droid.Resource.Drawable.location_bg = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.location_bg;
			global::Magnet.Mobile.Droid.Resource.Drawable.open = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.open;
			global::Magnet.Mobile.Droid.Resource.Drawable.powered_by = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.powered_by;
			global::Magnet.Mobile.Droid.Resource.Drawable.product_item = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.product_item;
			global::Magnet.Mobile.Droid.Resource.Drawable.rating_stars = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.rating_stars;
			global::Magnet.Mobile.Droid.Resource.Drawable.red_button = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.red_button;
			global::Magnet.Mobile.Droid.Resource.Drawable.right_arrow = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.right_arrow;
			global::Magnet.Mobile.Droid.Resource.Drawable.round_corner_rect = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.round_corner_rect;
			global::Magnet.Mobile.Droid.Resource.Drawable.shadow_bg = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.shadow_bg;
			global::Magnet.Mobile.Droid.Resource.Drawable.shopping_cart = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.shopping_cart;
			global::Magnet.Mobile.Droid.Resource.Drawable.star_empty = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.star_empty;
			global::Magnet.Mobile.Droid.Resource.Drawable.star_full = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.star_full;
			global::Magnet.Mobile.Droid.Resource.Drawable.toggle_bg = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.toggle_bg;
			global::Magnet.Mobile.Droid.Resource.Drawable.toggle_off = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.toggle_off;
			global::Magnet.Mobile.Droid.Resource.Drawable.toggle_offf = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.toggle_offf;
			global::Magnet.Mobile.Droid.Resource.Drawable.toggle_on = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.toggle_on;
			global::Magnet.Mobile.Droid.Resource.Drawable.toggle_onn = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.toggle_onn;
			global::Magnet.Mobile.Droid.Resource.Drawable.toggle_style = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.toggle_style;
			global::Magnet.Mobile.Droid.Resource.Drawable.visa_mastercard_ssl = global::Magnet.Mobile.Droid.TorviRa.Resource.Drawable.visa_mastercard_ssl;
			global::Magnet.Mobile.Droid.Resource.Id.AccountLandingExistingAccountTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountLandingExistingAccountTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountLandingLoginButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountLandingLoginButton;
			global::Magnet.Mobile.Droid.Resource.Id.AccountLandingLogoImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountLandingLogoImageView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountLandingRegisterButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountLandingRegisterButton;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryAddressButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryAddressButton;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryChangePasswordButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryChangePasswordButton;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryEmailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryEmailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryEmailTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryEmailTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryFullNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryFullNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryFullNameTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryFullNameTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryLogoutButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryLogoutButton;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryMainLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryMainLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryMobileTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryMobileTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryMobileTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryMobileTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryPointTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryPointTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryPointTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryPointTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AccountSummaryUpdateProfileButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AccountSummaryUpdateProfileButton;
			global::Magnet.Mobile.Droid.Resource.Id.ActivationScreenActivateButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ActivationScreenActivateButton;
			global::Magnet.Mobile.Droid.Resource.Id.ActivationScreenActivationCodeEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ActivationScreenActivationCodeEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ActivationScreenActivationCodeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ActivationScreenActivationCodeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ActivationScreenInformationTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ActivationScreenInformationTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AddressTypeCellAddressTypeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AddressTypeCellAddressTypeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AddressTypeScreenAddressTypeListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AddressTypeScreenAddressTypeListView;
			global::Magnet.Mobile.Droid.Resource.Id.AnnouncementCellTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AnnouncementCellTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.AnnouncementScreenAnnouncementListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.AnnouncementScreenAnnouncementListView;
			global::Magnet.Mobile.Droid.Resource.Id.CartCellHeadingTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartCellHeadingTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartCellQuantityTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartCellQuantityTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartCellSubHeadingTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartCellSubHeadingTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartCellSubTotalTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartCellSubTotalTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenCartListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenCartListView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenCheckOutButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenCheckOutButton;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenClearButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenClearButton;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenDiscountTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenDiscountTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenDiscountTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenDiscountTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenEmptyTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenEmptyTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenMainLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenMainLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenPromotionTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenPromotionTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenSubTotalTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenSubTotalTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenSubTotalTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenSubTotalTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenTaxTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenTaxTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenTaxTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenTaxTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenTotalTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenTotalTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CartScreenTotalTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CartScreenTotalTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CategoryCellArrowImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CategoryCellArrowImageView;
			global::Magnet.Mobile.Droid.Resource.Id.CategoryCellCategoryWebImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CategoryCellCategoryWebImageView;
			global::Magnet.Mobile.Droid.Resource.Id.CategoryCellTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CategoryCellTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CategoryScreenCategoryListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CategoryScreenCategoryListView;
			global::Magnet.Mobile.Droid.Resource.Id.ChangePasswordChangeButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ChangePasswordChangeButton;
			global::Magnet.Mobile.Droid.Resource.Id.ChangePasswordConfirmNewPasswordEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ChangePasswordConfirmNewPasswordEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ChangePasswordConfirmNewPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ChangePasswordConfirmNewPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ChangePasswordNewPasswordEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ChangePasswordNewPasswordEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ChangePasswordNewPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ChangePasswordNewPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ChangePasswordPasswordEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ChangePasswordPasswordEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ChangePasswordPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ChangePasswordPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenCheckOutButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenCheckOutButton;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenDeliveryFeeLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenDeliveryFeeLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenDeliveryFeeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenDeliveryFeeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenDeliveryFeeTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenDeliveryFeeTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenNoteEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenNoteEditText;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenNoteTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenNoteTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenPaymentMethodSpinner = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenPaymentMethodSpinner;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenPaymentMethodTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenPaymentMethodTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenPhoneEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenPhoneEditText;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenPhoneTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenPhoneTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenSurchargeLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenSurchargeLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenSurchargeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenSurchargeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenSurchargeTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenSurchargeTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenTotalTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenTotalTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenTotalTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenTotalTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenUpdateMobileTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenUpdateMobileTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CheckOutScreenUpdateMobileToggleButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CheckOutScreenUpdateMobileToggleButton;
			global::Magnet.Mobile.Droid.Resource.Id.ContactAddressTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ContactAddressTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ContactCallButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ContactCallButton;
			global::Magnet.Mobile.Droid.Resource.Id.ContactDirectionsButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ContactDirectionsButton;
			global::Magnet.Mobile.Droid.Resource.Id.ContactEmailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ContactEmailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ContactMapFragment = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ContactMapFragment;
			global::Magnet.Mobile.Droid.Resource.Id.ContactPhoneTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ContactPhoneTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ContactWebsiteTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ContactWebsiteTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCardCVC2EditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCardCVC2EditText;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCardCVC2TextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCardCVC2TextView;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCardCardNumberEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCardCardNumberEditText;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCardCardNumberTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCardCardNumberTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCardExpireDateEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCardExpireDateEditText;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCardExpireDateTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCardExpireDateTextView;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCardPayButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCardPayButton;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCard_DatePickerLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCard_DatePickerLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCard_DatePickerMonthNumberPicker = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCard_DatePickerMonthNumberPicker;
			global::Magnet.Mobile.Droid.Resource.Id.CreditCard_DatePickerYearNumberPicker = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.CreditCard_DatePickerYearNumberPicker;
			global::Magnet.Mobile.Droid.Resource.Id.DeliveryTypeCellSubtitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.DeliveryTypeCellSubtitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.DeliveryTypeCellTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.DeliveryTypeCellTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.DeliveryTypeScreenDeliveryTypeListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.DeliveryTypeScreenDeliveryTypeListView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenCleanlinessRatingBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenCleanlinessRatingBar;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenCleanlinessTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenCleanlinessTextView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenEmailEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenEmailEditText;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenEmailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenEmailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenEmployeeRatingBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenEmployeeRatingBar;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenEmployeeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenEmployeeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenMessageEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenMessageEditText;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenMessageTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenMessageTextView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenPresentationRatingBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenPresentationRatingBar;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenPresentationTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenPresentationTextView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenPriceRatingBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenPriceRatingBar;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenPriceTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenPriceTextView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenSendButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenSendButton;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenSpeedRatingBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenSpeedRatingBar;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenSpeedTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenSpeedTextView;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenTasteRatingBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenTasteRatingBar;
			global::Magnet.Mobile.Droid.Resource.Id.FeedbackScreenTasteTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.FeedbackScreenTasteTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressAddressTypeButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressAddressTypeButton;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressAddressTypeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressAddressTypeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressCityEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressCityEditText;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressCityTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressCityTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressMainScrollView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressMainScrollView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressPhoneEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressPhoneEditText;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressPhoneTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressPhoneTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressPostCodeEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressPostCodeEditText;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressPostCodeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressPostCodeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressSaveButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressSaveButton;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressStreetAddressEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressStreetAddressEditText;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddAddressStreetAddressTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddAddressStreetAddressTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddressCellAddressTypeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddressCellAddressTypeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddressCellArrowImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddressCellArrowImageView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddressCellPhoneNumberTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddressCellPhoneNumberTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddressCellPostCodeAndCityTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddressCellPostCodeAndCityTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddressCellStreetAddressTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddressCellStreetAddressTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddressScreenAddAddressButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddressScreenAddAddressButton;
			global::Magnet.Mobile.Droid.Resource.Id.GbAddressScreenAddressListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbAddressScreenAddressListView;
			global::Magnet.Mobile.Droid.Resource.Id.GbDeliveryAreaCellMinAmountTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbDeliveryAreaCellMinAmountTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbDeliveryAreaCellMinAmountTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbDeliveryAreaCellMinAmountTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.GbDeliveryAreaScreenDeliveryAreaListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbDeliveryAreaScreenDeliveryAreaListView;
			global::Magnet.Mobile.Droid.Resource.Id.GbPostCodeAndNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.GbPostCodeAndNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.HomeAccountButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.HomeAccountButton;
			global::Magnet.Mobile.Droid.Resource.Id.HomeAnnouncementListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.HomeAnnouncementListView;
			global::Magnet.Mobile.Droid.Resource.Id.HomeContactButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.HomeContactButton;
			global::Magnet.Mobile.Droid.Resource.Id.HomeFeedbackButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.HomeFeedbackButton;
			global::Magnet.Mobile.Droid.Resource.Id.HomeLogoImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.HomeLogoImageView;
			global::Magnet.Mobile.Droid.Resource.Id.HomeMenuButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.HomeMenuButton;
			global::Magnet.Mobile.Droid.Resource.Id.HomeReservationButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.HomeReservationButton;
			global::Magnet.Mobile.Droid.Resource.Id.LocationCellStatusTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LocationCellStatusTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LocationCellSubtitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LocationCellSubtitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LocationCellTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LocationCellTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LocationCellWorkingHourTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LocationCellWorkingHourTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LocationMapFragment = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LocationMapFragment;
			global::Magnet.Mobile.Droid.Resource.Id.LocationScreenLocationListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LocationScreenLocationListView;
			global::Magnet.Mobile.Droid.Resource.Id.LoginEmailEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LoginEmailEditText;
			global::Magnet.Mobile.Droid.Resource.Id.LoginEmailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LoginEmailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LoginLoginButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LoginLoginButton;
			global::Magnet.Mobile.Droid.Resource.Id.LoginLostPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LoginLostPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LoginPasswordEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LoginPasswordEditText;
			global::Magnet.Mobile.Droid.Resource.Id.LoginPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LoginPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LostPasswordEmailEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LostPasswordEmailEditText;
			global::Magnet.Mobile.Droid.Resource.Id.LostPasswordEmailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LostPasswordEmailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.LostPasswordRequestButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.LostPasswordRequestButton;
			global::Magnet.Mobile.Droid.Resource.Id.MainScrollView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.MainScrollView;
			global::Magnet.Mobile.Droid.Resource.Id.MultiSelectOptionCellOptionValueCheckBox = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.MultiSelectOptionCellOptionValueCheckBox;
			global::Magnet.Mobile.Droid.Resource.Id.MultiSelectOptionScreenOptionListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.MultiSelectOptionScreenOptionListView;
			global::Magnet.Mobile.Droid.Resource.Id.NumberOfPeopleCellNumberOfPeopleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.NumberOfPeopleCellNumberOfPeopleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.NumberOfPeopleScreenNumberOfPeopleListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.NumberOfPeopleScreenNumberOfPeopleListView;
			global::Magnet.Mobile.Droid.Resource.Id.OptionItemSpinner = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OptionItemSpinner;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenAddToCartButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenAddToCartButton;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenMainLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenMainLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenMainRelativeLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenMainRelativeLayout;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenProductWebImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenProductWebImageView;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenQuantitySpinner = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenQuantitySpinner;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenShortDescriptionTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenShortDescriptionTextView;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenTotalPriceTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenTotalPriceTextView;
			global::Magnet.Mobile.Droid.Resource.Id.OrderScreenTotalPriceTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.OrderScreenTotalPriceTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.PayPalScreenPayPalWebView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.PayPalScreenPayPalWebView;
			global::Magnet.Mobile.Droid.Resource.Id.PaymentMethodCellArrowImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.PaymentMethodCellArrowImageView;
			global::Magnet.Mobile.Droid.Resource.Id.PaymentMethodCellDescriptionTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.PaymentMethodCellDescriptionTextView;
			global::Magnet.Mobile.Droid.Resource.Id.PaymentMethodCellNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.PaymentMethodCellNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.PaymentMethodScreenPaymentMethodListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.PaymentMethodScreenPaymentMethodListView;
			global::Magnet.Mobile.Droid.Resource.Id.ProductCellArrowImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductCellArrowImageView;
			global::Magnet.Mobile.Droid.Resource.Id.ProductCellPriceTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductCellPriceTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ProductCellProductWebImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductCellProductWebImageView;
			global::Magnet.Mobile.Droid.Resource.Id.ProductCellSubtitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductCellSubtitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ProductCellTitleLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductCellTitleLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.ProductCellTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductCellTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ProductImageScreenProductImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductImageScreenProductImageView;
			global::Magnet.Mobile.Droid.Resource.Id.ProductScreenProductListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ProductScreenProductListView;
			global::Magnet.Mobile.Droid.Resource.Id.RegisterEmailEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RegisterEmailEditText;
			global::Magnet.Mobile.Droid.Resource.Id.RegisterEmailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RegisterEmailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.RegisterFullNameEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RegisterFullNameEditText;
			global::Magnet.Mobile.Droid.Resource.Id.RegisterFullNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RegisterFullNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.RegisterPasswordEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RegisterPasswordEditText;
			global::Magnet.Mobile.Droid.Resource.Id.RegisterPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RegisterPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.RegisterRegisterButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RegisterRegisterButton;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationDateButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationDateButton;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationDateTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationDateTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationNoteEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationNoteEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationNoteTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationNoteTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationNumberOfPeopleSpinner = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationNumberOfPeopleSpinner;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationNumberOfPeopleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationNumberOfPeopleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationPhoneEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationPhoneEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationPhoneTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationPhoneTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationSaveButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationSaveButton;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationTimeButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationTimeButton;
			global::Magnet.Mobile.Droid.Resource.Id.ReservationTimeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ReservationTimeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordActivationCodeEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordActivationCodeEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordActivationCodeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordActivationCodeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordConfirmPasswordEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordConfirmPasswordEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordConfirmPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordConfirmPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordInformationTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordInformationTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordPasswordEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordPasswordEditText;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordPasswordTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordPasswordTextView;
			global::Magnet.Mobile.Droid.Resource.Id.ResetPasswordResetButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.ResetPasswordResetButton;
			global::Magnet.Mobile.Droid.Resource.Id.RestaurantCellDeliveryDistrictsButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RestaurantCellDeliveryDistrictsButton;
			global::Magnet.Mobile.Droid.Resource.Id.RestaurantCellPaymentMethodsButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RestaurantCellPaymentMethodsButton;
			global::Magnet.Mobile.Droid.Resource.Id.RestaurantCellStatusTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RestaurantCellStatusTextView;
			global::Magnet.Mobile.Droid.Resource.Id.RestaurantCellSubtitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RestaurantCellSubtitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.RestaurantCellTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RestaurantCellTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.RestaurantCellWorkingHourTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RestaurantCellWorkingHourTextView;
			global::Magnet.Mobile.Droid.Resource.Id.RestaurantCellWorkingHoursButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.RestaurantCellWorkingHoursButton;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressAddressTypeButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressAddressTypeButton;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressAddressTypeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressAddressTypeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressCityButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressCityButton;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressCityTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressCityTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressCountyButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressCountyButton;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressCountyTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressCountyTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressDirectionsEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressDirectionsEditText;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressDirectionsTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressDirectionsTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressDistrictButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressDistrictButton;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressDistrictTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressDistrictTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressMainScrollView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressMainScrollView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressPhoneEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressPhoneEditText;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressPhoneTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressPhoneTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressSaveButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressSaveButton;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressStreetAddressEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressStreetAddressEditText;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddAddressStreetAddressTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddAddressStreetAddressTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddressCellAddressTypeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddressCellAddressTypeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddressCellArrowImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddressCellArrowImageView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddressCellCityCountyDistrictTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddressCellCityCountyDistrictTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddressCellPhoneNumberTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddressCellPhoneNumberTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddressCellStreetAddressTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddressCellStreetAddressTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddressScreenAddAddressButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddressScreenAddAddressButton;
			global::Magnet.Mobile.Droid.Resource.Id.TrAddressScreenAddressListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrAddressScreenAddressListView;
			global::Magnet.Mobile.Droid.Resource.Id.TrCityCellCityNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrCityCellCityNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrCityScreenCityListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrCityScreenCityListView;
			global::Magnet.Mobile.Droid.Resource.Id.TrCountyCellCountyNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrCountyCellCountyNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrCountyScreenCountyListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrCountyScreenCountyListView;
			global::Magnet.Mobile.Droid.Resource.Id.TrDeliveryAreaCellCityAndCountyTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrDeliveryAreaCellCityAndCountyTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrDeliveryAreaCellDistrictTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrDeliveryAreaCellDistrictTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrDeliveryAreaCellMinAmountTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrDeliveryAreaCellMinAmountTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrDeliveryAreaCellMinAmountTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrDeliveryAreaCellMinAmountTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrDeliveryAreaScreenDeliveryAreaListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrDeliveryAreaScreenDeliveryAreaListView;
			global::Magnet.Mobile.Droid.Resource.Id.TrDistrictCellDistrictNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrDistrictCellDistrictNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.TrDistrictScreenDistrictListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.TrDistrictScreenDistrictListView;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileEmailEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileEmailEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileEmailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileEmailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileFullNameEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileFullNameEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileFullNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileFullNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileMainLinearLayout = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileMainLinearLayout;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileMobileEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileMobileEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileMobileTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileMobileTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UpdateProfileUpdateButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UpdateProfileUpdateButton;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressAddressDetailEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressAddressDetailEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressAddressDetailTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressAddressDetailTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressAddressTypeButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressAddressTypeButton;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressAddressTypeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressAddressTypeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressCityEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressCityEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressCityTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressCityTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressMainScrollView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressMainScrollView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressPhoneEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressPhoneEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressPhoneTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressPhoneTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressSaveButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressSaveButton;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressStateButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressStateButton;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressStateTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressStateTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressStreetAddressEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressStreetAddressEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressStreetAddressTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressStreetAddressTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressZipCodeEditText = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressZipCodeEditText;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddAddressZipCodeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddAddressZipCodeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddressCellAddressTypeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddressCellAddressTypeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddressCellArrowImageView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddressCellArrowImageView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddressCellCityStateZipCodeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddressCellCityStateZipCodeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddressCellPhoneNumberTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddressCellPhoneNumberTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddressCellStreetAddressTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddressCellStreetAddressTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddressScreenAddAddressButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddressScreenAddAddressButton;
			global::Magnet.Mobile.Droid.Resource.Id.UsAddressScreenAddressListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsAddressScreenAddressListView;
			global::Magnet.Mobile.Droid.Resource.Id.UsDeliveryAreaCellMinAmountTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsDeliveryAreaCellMinAmountTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsDeliveryAreaCellMinAmountTitleTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsDeliveryAreaCellMinAmountTitleTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsDeliveryAreaCellZipCodeTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsDeliveryAreaCellZipCodeTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsDeliveryAreaScreenDeliveryAreaListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsDeliveryAreaScreenDeliveryAreaListView;
			global::Magnet.Mobile.Droid.Resource.Id.UsStateCellStateNameTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsStateCellStateNameTextView;
			global::Magnet.Mobile.Droid.Resource.Id.UsStateScreenStateListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.UsStateScreenStateListView;
			global::Magnet.Mobile.Droid.Resource.Id.WorkingHourCellDayOfWeekTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.WorkingHourCellDayOfWeekTextView;
			global::Magnet.Mobile.Droid.Resource.Id.WorkingHourCellWorkingHourTextView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.WorkingHourCellWorkingHourTextView;
			global::Magnet.Mobile.Droid.Resource.Id.WorkingHourScreenWorkingHourListView = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.WorkingHourScreenWorkingHourListView;
			global::Magnet.Mobile.Droid.Resource.Id.imageView1 = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.imageView1;
			global::Magnet.Mobile.Droid.Resource.Id.linearLayout1 = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.linearLayout1;
			global::Magnet.Mobile.Droid.Resource.Id.linearLayout2 = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.linearLayout2;
			global::Magnet.Mobile.Droid.Resource.Id.scrollView1 = global::Magnet.Mobile.Droid.TorviRa.Resource.Id.scrollView1;
			global::Magnet.Mobile.Droid.Resource.Layout.account_landing_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.account_landing_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.account_summary_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.account_summary_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.activation_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.activation_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.address_type_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.address_type_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.address_type_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.address_type_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.announcement_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.announcement_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.announcement_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.announcement_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.cart_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.cart_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.cart_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.cart_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.category_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.category_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.category_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.category_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.change_password_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.change_password_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.checkout_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.checkout_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.contact_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.contact_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.creditcard_date_picker = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.creditcard_date_picker;
			global::Magnet.Mobile.Droid.Resource.Layout.creditcard_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.creditcard_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.delivery_type_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.delivery_type_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.delivery_type_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.delivery_type_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.feedback_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.feedback_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.gb_add_address_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.gb_add_address_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.gb_address_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.gb_address_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.gb_address_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.gb_address_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.gb_delivery_area_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.gb_delivery_area_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.gb_delivery_area_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.gb_delivery_area_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.home_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.home_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.location_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.location_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.location_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.location_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.login_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.login_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.lost_password_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.lost_password_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.multi_select_option_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.multi_select_option_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.multi_select_option_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.multi_select_option_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.number_of_people_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.number_of_people_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.number_of_people_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.number_of_people_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.order_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.order_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.payment_method_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.payment_method_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.payment_method_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.payment_method_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.paypal_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.paypal_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.product_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.product_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.product_image_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.product_image_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.product_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.product_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.register_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.register_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.reservation_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.reservation_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.reset_password_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.reset_password_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.restaurant_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.restaurant_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.spinner_dropdown = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.spinner_dropdown;
			global::Magnet.Mobile.Droid.Resource.Layout.splash_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.splash_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_add_address_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_add_address_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_address_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_address_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_address_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_address_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_city_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_city_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_city_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_city_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_county_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_county_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_county_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_county_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_delivery_area_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_delivery_area_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_delivery_area_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_delivery_area_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_district_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_district_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.tr_district_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.tr_district_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.update_profile_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.update_profile_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.us_add_address_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.us_add_address_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.us_address_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.us_address_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.us_address_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.us_address_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.us_delivery_area_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.us_delivery_area_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.us_delivery_area_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.us_delivery_area_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.us_state_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.us_state_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.us_state_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.us_state_screen;
			global::Magnet.Mobile.Droid.Resource.Layout.working_hour_cell = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.working_hour_cell;
			global::Magnet.Mobile.Droid.Resource.Layout.working_hour_screen = global::Magnet.Mobile.Droid.TorviRa.Resource.Layout.working_hour_screen;
			global::Magnet.Mobile.Droid.Resource.String.library_name = global::Magnet.Mobile.Droid.TorviRa.Resource.String.library_name;
			global::Magnet.Mobile.Droid.Resource.Style.CustomActionBarTheme = global::Magnet.Mobile.Droid.TorviRa.Resource.Style.CustomActionBarTheme;
			global::Magnet.Mobile.Droid.Resource.Style.MyActionBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Style.MyActionBar;
			global::Magnet.Mobile.Droid.Resource.Style.MyActionBarTitleText = global::Magnet.Mobile.Droid.TorviRa.Resource.Style.MyActionBarTitleText;
			global::Magnet.Mobile.Droid.Resource.Style.customRatingBar = global::Magnet.Mobile.Droid.TorviRa.Resource.Style.customRatingBar;
			global::Magnet.Mobile.Droid.Resource.Style.customToggleButton = global::Magnet.Mobile.Droid.TorviRa.Resource.Style.customToggleButton;
		}

		public class Animation
		{
			
			public const int abc_fade_in = 2130968576;
			
			public const int abc_fade_out = 2130968577;
			
			public const int abc_slide_in_bottom = 2130968578;
			
			public const int abc_slide_in_top = 2130968579;
			
			public const int abc_slide_out_bottom = 2130968580;
			
			public const int abc_slide_out_top = 2130968581;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public class Attribute
		{
			
			public const int actionBarDivider = 2130771988;
			
			public const int actionBarItemBackground = 2130771989;
			
			public const int actionBarSize = 2130771987;
			
			public const int actionBarSplitStyle = 2130771985;
			
			public const int actionBarStyle = 2130771984;
			
			public const int actionBarTabBarStyle = 2130771981;
			
			public const int actionBarTabStyle = 2130771980;
			
			public const int actionBarTabTextStyle = 2130771982;
			
			public const int actionBarWidgetTheme = 2130771986;
			
			public const int actionButtonStyle = 2130771995;
			
			public const int actionDropDownStyle = 2130772044;
			
			public const int actionLayout = 2130772051;
			
			public const int actionMenuTextAppearance = 2130771990;
			
			public const int actionMenuTextColor = 2130771991;
			
			public const int actionModeBackground = 2130772033;
			
			public const int actionModeCloseButtonStyle = 2130772032;
			
			public const int actionModeCloseDrawable = 2130772035;
			
			public const int actionModeCopyDrawable = 2130772037;
			
			public const int actionModeCutDrawable = 2130772036;
			
			public const int actionModeFindDrawable = 2130772041;
			
			public const int actionModePasteDrawable = 2130772038;
			
			public const int actionModePopupWindowStyle = 2130772043;
			
			public const int actionModeSelectAllDrawable = 2130772039;
			
			public const int actionModeShareDrawable = 2130772040;
			
			public const int actionModeSplitBackground = 2130772034;
			
			public const int actionModeStyle = 2130772031;
			
			public const int actionModeWebSearchDrawable = 2130772042;
			
			public const int actionOverflowButtonStyle = 2130771983;
			
			public const int actionProviderClass = 2130772053;
			
			public const int actionViewClass = 2130772052;
			
			public const int activityChooserViewStyle = 2130772081;
			
			public const int adSize = 2130772083;
			
			public const int adSizes = 2130772084;
			
			public const int adUnitId = 2130772085;
			
			public const int background = 2130772020;
			
			public const int backgroundSplit = 2130772022;
			
			public const int backgroundStacked = 2130772021;
			
			public const int buttonBarButtonStyle = 2130771997;
			
			public const int buttonBarStyle = 2130771996;
			
			public const int cameraBearing = 2130772087;
			
			public const int cameraTargetLat = 2130772088;
			
			public const int cameraTargetLng = 2130772089;
			
			public const int cameraTilt = 2130772090;
			
			public const int cameraZoom = 2130772091;
			
			public const int customNavigationLayout = 2130772023;
			
			public const int disableChildrenWhenDisabled = 2130772057;
			
			public const int displayOptions = 2130772013;
			
			public const int divider = 2130772019;
			
			public const int dividerHorizontal = 2130772000;
			
			public const int dividerPadding = 2130772059;
			
			public const int dividerVertical = 2130771999;
			
			public const int dropDownListViewStyle = 2130772006;
			
			public const int dropdownListPreferredItemHeight = 2130772045;
			
			public const int expandActivityOverflowButtonDrawable = 2130772080;
			
			public const int externalRouteEnabledDrawable = 2130771968;
			
			public const int height = 2130772011;
			
			public const int homeAsUpIndicator = 2130771992;
			
			public const int homeLayout = 2130772024;
			
			public const int icon = 2130772017;
			
			public const int iconifiedByDefault = 2130772063;
			
			public const int indeterminateProgressStyle = 2130772026;
			
			public const int initialActivityCount = 2130772079;
			
			public const int isLightTheme = 2130772062;
			
			public const int itemPadding = 2130772028;
			
			public const int listChoiceBackgroundIndicator = 2130772049;
			
			public const int listPopupWindowStyle = 2130772007;
			
			public const int listPreferredItemHeight = 2130772001;
			
			public const int listPreferredItemHeightLarge = 2130772003;
			
			public const int listPreferredItemHeightSmall = 2130772002;
			
			public const int listPreferredItemPaddingLeft = 2130772004;
			
			public const int listPreferredItemPaddingRight = 2130772005;
			
			public const int logo = 2130772018;
			
			public const int mapType = 2130772086;
			
			public const int mediaRouteButtonStyle = 2130771969;
			
			public const int mediaRouteConnectingDrawable = 2130771971;
			
			public const int mediaRouteOffDrawable = 2130771970;
			
			public const int mediaRouteOnDrawable = 2130771972;
			
			public const int navigationMode = 2130772012;
			
			public const int paddingEnd = 2130772030;
			
			public const int paddingStart = 2130772029;
			
			public const int panelMenuListTheme = 2130772048;
			
			public const int panelMenuListWidth = 2130772047;
			
			public const int popupMenuStyle = 2130772046;
			
			public const int popupPromptView = 2130772056;
			
			public const int progressBarPadding = 2130772027;
			
			public const int progressBarStyle = 2130772025;
			
			public const int prompt = 2130772054;
			
			public const int queryHint = 2130772064;
			
			public const int searchDropdownBackground = 2130772065;
			
			public const int searchResultListItemHeight = 2130772074;
			
			public const int searchViewAutoCompleteTextView = 2130772078;
			
			public const int searchViewCloseIcon = 2130772066;
			
			public const int searchViewEditQuery = 2130772070;
			
			public const int searchViewEditQueryBackground = 2130772071;
			
			public const int searchViewGoIcon = 2130772067;
			
			public const int searchViewSearchIcon = 2130772068;
			
			public const int searchViewTextField = 2130772072;
			
			public const int searchViewTextFieldRight = 2130772073;
			
			public const int searchViewVoiceIcon = 2130772069;
			
			public const int selectableItemBackground = 2130771998;
			
			public const int showAsAction = 2130772050;
			
			public const int showDividers = 2130772058;
			
			public const int spinnerDropDownItemStyle = 2130772061;
			
			public const int spinnerMode = 2130772055;
			
			public const int spinnerStyle = 2130772060;
			
			public const int subtitle = 2130772014;
			
			public const int subtitleTextStyle = 2130772016;
			
			public const int textAllCaps = 2130772082;
			
			public const int textAppearanceLargePopupMenu = 2130771993;
			
			public const int textAppearanceListItem = 2130772008;
			
			public const int textAppearanceListItemSmall = 2130772009;
			
			public const int textAppearanceSearchResultSubtitle = 2130772076;
			
			public const int textAppearanceSearchResultTitle = 2130772075;
			
			public const int textAppearanceSmallPopupMenu = 2130771994;
			
			public const int textColorSearchUrl = 2130772077;
			
			public const int title = 2130772010;
			
			public const int titleTextStyle = 2130772015;
			
			public const int uiCompass = 2130772092;
			
			public const int uiRotateGestures = 2130772093;
			
			public const int uiScrollGestures = 2130772094;
			
			public const int uiTiltGestures = 2130772095;
			
			public const int uiZoomControls = 2130772096;
			
			public const int uiZoomGestures = 2130772097;
			
			public const int useViewLifecycle = 2130772098;
			
			public const int windowActionBar = 2130771973;
			
			public const int windowActionBarOverlay = 2130771974;
			
			public const int windowFixedHeightMajor = 2130771979;
			
			public const int windowFixedHeightMinor = 2130771977;
			
			public const int windowFixedWidthMajor = 2130771976;
			
			public const int windowFixedWidthMinor = 2130771978;
			
			public const int windowSplitActionBar = 2130771975;
			
			public const int zOrderOnTop = 2130772099;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Boolean
		{
			
			public const int abc_action_bar_embed_tabs_pre_jb = 2131230720;
			
			public const int abc_action_bar_expanded_action_views_exclusive = 2131230721;
			
			public const int abc_config_actionMenuItemAllCaps = 2131230725;
			
			public const int abc_config_allowActionMenuItemTextWithIcon = 2131230724;
			
			public const int abc_config_showMenuShortcutsWhenKeyboardPresent = 2131230723;
			
			public const int abc_split_action_bar_is_narrow = 2131230722;
			
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean()
			{
			}
		}
		
		public class Color
		{
			
			public const int abc_search_url_text_holo = 2131296269;
			
			public const int abc_search_url_text_normal = 2131296256;
			
			public const int abc_search_url_text_pressed = 2131296258;
			
			public const int abc_search_url_text_selected = 2131296257;
			
			public const int common_action_bar_splitter = 2131296268;
			
			public const int common_signin_btn_dark_text_default = 2131296259;
			
			public const int common_signin_btn_dark_text_disabled = 2131296261;
			
			public const int common_signin_btn_dark_text_focused = 2131296262;
			
			public const int common_signin_btn_dark_text_pressed = 2131296260;
			
			public const int common_signin_btn_default_background = 2131296267;
			
			public const int common_signin_btn_light_text_default = 2131296263;
			
			public const int common_signin_btn_light_text_disabled = 2131296265;
			
			public const int common_signin_btn_light_text_focused = 2131296266;
			
			public const int common_signin_btn_light_text_pressed = 2131296264;
			
			public const int common_signin_btn_text_dark = 2131296270;
			
			public const int common_signin_btn_text_light = 2131296271;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Dimension
		{
			
			public const int abc_action_bar_default_height = 2131361794;
			
			public const int abc_action_bar_icon_vertical_padding = 2131361795;
			
			public const int abc_action_bar_progress_bar_size = 2131361802;
			
			public const int abc_action_bar_stacked_max_height = 2131361801;
			
			public const int abc_action_bar_stacked_tab_max_width = 2131361793;
			
			public const int abc_action_bar_subtitle_bottom_margin = 2131361799;
			
			public const int abc_action_bar_subtitle_text_size = 2131361797;
			
			public const int abc_action_bar_subtitle_top_margin = 2131361798;
			
			public const int abc_action_bar_title_text_size = 2131361796;
			
			public const int abc_action_button_min_width = 2131361800;
			
			public const int abc_config_prefDialogWidth = 2131361792;
			
			public const int abc_dropdownitem_icon_width = 2131361808;
			
			public const int abc_dropdownitem_text_padding_left = 2131361806;
			
			public const int abc_dropdownitem_text_padding_right = 2131361807;
			
			public const int abc_panel_menu_list_width = 2131361803;
			
			public const int abc_search_view_preferred_width = 2131361805;
			
			public const int abc_search_view_text_min_width = 2131361804;
			
			public const int dialog_fixed_height_major = 2131361811;
			
			public const int dialog_fixed_height_minor = 2131361812;
			
			public const int dialog_fixed_width_major = 2131361809;
			
			public const int dialog_fixed_width_minor = 2131361810;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int abc_ab_bottom_solid_dark_holo = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int abc_ab_bottom_solid_light_holo = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int abc_ab_bottom_transparent_dark_holo = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int abc_ab_bottom_transparent_light_holo = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int abc_ab_share_pack_holo_dark = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int abc_ab_share_pack_holo_light = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int abc_ab_solid_dark_holo = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int abc_ab_solid_light_holo = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int abc_ab_stacked_solid_dark_holo = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int abc_ab_stacked_solid_light_holo = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int abc_ab_stacked_transparent_dark_holo = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int abc_ab_stacked_transparent_light_holo = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int abc_ab_transparent_dark_holo = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int abc_ab_transparent_light_holo = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int abc_cab_background_bottom_holo_dark = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int abc_cab_background_bottom_holo_light = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int abc_cab_background_top_holo_dark = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int abc_cab_background_top_holo_light = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int abc_ic_ab_back_holo_dark = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int abc_ic_ab_back_holo_light = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int abc_ic_cab_done_holo_dark = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int abc_ic_cab_done_holo_light = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int abc_ic_clear = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int abc_ic_clear_disabled = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int abc_ic_clear_holo_light = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int abc_ic_clear_normal = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int abc_ic_clear_search_api_disabled_holo_light = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int abc_ic_clear_search_api_holo_light = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int abc_ic_commit_search_api_holo_dark = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int abc_ic_commit_search_api_holo_light = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int abc_ic_go = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int abc_ic_go_search_api_holo_light = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int abc_ic_menu_moreoverflow_normal_holo_dark = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int abc_ic_menu_moreoverflow_normal_holo_light = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int abc_ic_menu_share_holo_dark = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int abc_ic_menu_share_holo_light = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int abc_ic_search = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int abc_ic_search_api_holo_light = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int abc_ic_voice_search = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int abc_ic_voice_search_api_holo_light = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int abc_item_background_holo_dark = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int abc_item_background_holo_light = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int abc_list_divider_holo_dark = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int abc_list_divider_holo_light = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int abc_list_focused_holo = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int abc_list_longpressed_holo = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int abc_list_pressed_holo_dark = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int abc_list_pressed_holo_light = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int abc_list_selector_background_transition_holo_dark = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int abc_list_selector_background_transition_holo_light = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int abc_list_selector_disabled_holo_dark = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int abc_list_selector_disabled_holo_light = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int abc_list_selector_holo_dark = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int abc_list_selector_holo_light = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int abc_menu_dropdown_panel_holo_dark = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int abc_menu_dropdown_panel_holo_light = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int abc_menu_hardkey_panel_holo_dark = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int abc_menu_hardkey_panel_holo_light = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int abc_search_dropdown_dark = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int abc_search_dropdown_light = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int abc_spinner_ab_default_holo_dark = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int abc_spinner_ab_default_holo_light = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int abc_spinner_ab_disabled_holo_dark = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int abc_spinner_ab_disabled_holo_light = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int abc_spinner_ab_focused_holo_dark = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int abc_spinner_ab_focused_holo_light = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int abc_spinner_ab_holo_dark = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int abc_spinner_ab_holo_light = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int abc_spinner_ab_pressed_holo_dark = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int abc_spinner_ab_pressed_holo_light = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int abc_tab_indicator_ab_holo = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int abc_tab_selected_focused_holo = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int abc_tab_selected_holo = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int abc_tab_selected_pressed_holo = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int abc_tab_unselected_pressed_holo = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int abc_textfield_search_default_holo_dark = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int abc_textfield_search_default_holo_light = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int abc_textfield_search_right_default_holo_dark = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int abc_textfield_search_right_default_holo_light = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int abc_textfield_search_right_selected_holo_dark = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int abc_textfield_search_right_selected_holo_light = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int abc_textfield_search_selected_holo_dark = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int abc_textfield_search_selected_holo_light = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int abc_textfield_searchview_holo_dark = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int abc_textfield_searchview_holo_light = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int abc_textfield_searchview_right_holo_dark = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int abc_textfield_searchview_right_holo_light = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int actionbar_bg = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int address_item = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int arrow = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int background = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int blue_button = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int closed = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int common_signin_btn_icon_dark = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int common_signin_btn_icon_disabled_dark = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int common_signin_btn_icon_disabled_focus_light = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int common_signin_btn_icon_disabled_light = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int common_signin_btn_icon_focus_dark = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int common_signin_btn_icon_focus_light = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int common_signin_btn_icon_light = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int common_signin_btn_icon_normal_dark = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int common_signin_btn_icon_normal_light = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int common_signin_btn_icon_pressed_dark = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int common_signin_btn_icon_pressed_light = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int common_signin_btn_text_dark = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int common_signin_btn_text_disabled_dark = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int common_signin_btn_text_disabled_focus_dark = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int common_signin_btn_text_disabled_focus_light = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int common_signin_btn_text_disabled_light = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int common_signin_btn_text_focus_dark = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int common_signin_btn_text_focus_light = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int common_signin_btn_text_light = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int common_signin_btn_text_normal_dark = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int common_signin_btn_text_normal_light = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int common_signin_btn_text_pressed_dark = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int common_signin_btn_text_pressed_light = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int darkblue_button = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int darkgreen_button = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int delivery_type_bg = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int empty_cart = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int form_bg = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int ic_launcher = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int ic_plusone_medium_off_client = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int ic_plusone_small_off_client = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int ic_plusone_standard_off_client = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int ic_plusone_tall_off_client = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int icon = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int lightgrey_button = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int location_bg = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int logo = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int mr_ic_audio_vol = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int mr_ic_media_route_connecting_holo_dark = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int mr_ic_media_route_connecting_holo_light = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int mr_ic_media_route_disabled_holo_dark = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int mr_ic_media_route_disabled_holo_light = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int mr_ic_media_route_holo_dark = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int mr_ic_media_route_holo_light = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int mr_ic_media_route_off_holo_dark = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int mr_ic_media_route_off_holo_light = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int mr_ic_media_route_on_0_holo_dark = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int mr_ic_media_route_on_0_holo_light = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int mr_ic_media_route_on_1_holo_dark = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int mr_ic_media_route_on_1_holo_light = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int mr_ic_media_route_on_2_holo_dark = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int mr_ic_media_route_on_2_holo_light = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int mr_ic_media_route_on_holo_dark = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int mr_ic_media_route_on_holo_light = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int open = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int powered_by = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int product_item = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int rating_stars = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int red_button = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int right_arrow = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int round_corner_rect = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int shadow_bg = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int shopping_cart = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int splash = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int star_empty = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int star_full = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int toggle_bg = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int toggle_off = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int toggle_offf = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int toggle_on = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int toggle_onn = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int toggle_style = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int visa_mastercard_ssl = 2130837670;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			public const int AccountLandingExistingAccountTextView = 2131165249;
			
			public const int AccountLandingLoginButton = 2131165250;
			
			public const int AccountLandingLogoImageView = 2131165247;
			
			public const int AccountLandingRegisterButton = 2131165248;
			
			public const int AccountSummaryAddressButton = 2131165262;
			
			public const int AccountSummaryChangePasswordButton = 2131165261;
			
			public const int AccountSummaryEmailTextView = 2131165255;
			
			public const int AccountSummaryEmailTitleTextView = 2131165254;
			
			public const int AccountSummaryFullNameTextView = 2131165253;
			
			public const int AccountSummaryFullNameTitleTextView = 2131165252;
			
			public const int AccountSummaryLogoutButton = 2131165263;
			
			public const int AccountSummaryMainLinearLayout = 2131165251;
			
			public const int AccountSummaryMobileTextView = 2131165257;
			
			public const int AccountSummaryMobileTitleTextView = 2131165256;
			
			public const int AccountSummaryPointTextView = 2131165259;
			
			public const int AccountSummaryPointTitleTextView = 2131165258;
			
			public const int AccountSummaryUpdateProfileButton = 2131165260;
			
			public const int ActivationScreenActivateButton = 2131165267;
			
			public const int ActivationScreenActivationCodeEditText = 2131165266;
			
			public const int ActivationScreenActivationCodeTextView = 2131165265;
			
			public const int ActivationScreenInformationTextView = 2131165264;
			
			public const int AddressTypeCellAddressTypeTextView = 2131165268;
			
			public const int AddressTypeScreenAddressTypeListView = 2131165269;
			
			public const int AnnouncementCellTitleTextView = 2131165270;
			
			public const int AnnouncementScreenAnnouncementListView = 2131165271;
			
			public const int CartCellHeadingTextView = 2131165272;
			
			public const int CartCellQuantityTextView = 2131165275;
			
			public const int CartCellSubHeadingTextView = 2131165273;
			
			public const int CartCellSubTotalTextView = 2131165274;
			
			public const int CartScreenCartListView = 2131165278;
			
			public const int CartScreenCheckOutButton = 2131165289;
			
			public const int CartScreenClearButton = 2131165286;
			
			public const int CartScreenDiscountTextView = 2131165282;
			
			public const int CartScreenDiscountTitleTextView = 2131165281;
			
			public const int CartScreenEmptyTextView = 2131165276;
			
			public const int CartScreenMainLinearLayout = 2131165277;
			
			public const int CartScreenPromotionTextView = 2131165283;
			
			public const int CartScreenSubTotalTextView = 2131165280;
			
			public const int CartScreenSubTotalTitleTextView = 2131165279;
			
			public const int CartScreenTaxTextView = 2131165285;
			
			public const int CartScreenTaxTitleTextView = 2131165284;
			
			public const int CartScreenTotalTextView = 2131165288;
			
			public const int CartScreenTotalTitleTextView = 2131165287;
			
			public const int CategoryCellArrowImageView = 2131165292;
			
			public const int CategoryCellCategoryWebImageView = 2131165290;
			
			public const int CategoryCellTitleTextView = 2131165291;
			
			public const int CategoryScreenCategoryListView = 2131165293;
			
			public const int ChangePasswordChangeButton = 2131165300;
			
			public const int ChangePasswordConfirmNewPasswordEditText = 2131165299;
			
			public const int ChangePasswordConfirmNewPasswordTextView = 2131165298;
			
			public const int ChangePasswordNewPasswordEditText = 2131165297;
			
			public const int ChangePasswordNewPasswordTextView = 2131165296;
			
			public const int ChangePasswordPasswordEditText = 2131165295;
			
			public const int ChangePasswordPasswordTextView = 2131165294;
			
			public const int CheckOutScreenCheckOutButton = 2131165317;
			
			public const int CheckOutScreenDeliveryFeeLinearLayout = 2131165309;
			
			public const int CheckOutScreenDeliveryFeeTextView = 2131165311;
			
			public const int CheckOutScreenDeliveryFeeTitleTextView = 2131165310;
			
			public const int CheckOutScreenNoteEditText = 2131165308;
			
			public const int CheckOutScreenNoteTextView = 2131165307;
			
			public const int CheckOutScreenPaymentMethodSpinner = 2131165302;
			
			public const int CheckOutScreenPaymentMethodTextView = 2131165301;
			
			public const int CheckOutScreenPhoneEditText = 2131165304;
			
			public const int CheckOutScreenPhoneTextView = 2131165303;
			
			public const int CheckOutScreenSurchargeLinearLayout = 2131165312;
			
			public const int CheckOutScreenSurchargeTextView = 2131165314;
			
			public const int CheckOutScreenSurchargeTitleTextView = 2131165313;
			
			public const int CheckOutScreenTotalTextView = 2131165316;
			
			public const int CheckOutScreenTotalTitleTextView = 2131165315;
			
			public const int CheckOutScreenUpdateMobileTextView = 2131165306;
			
			public const int CheckOutScreenUpdateMobileToggleButton = 2131165305;
			
			public const int ContactAddressTextView = 2131165319;
			
			public const int ContactCallButton = 2131165323;
			
			public const int ContactDirectionsButton = 2131165324;
			
			public const int ContactEmailTextView = 2131165322;
			
			public const int ContactMapFragment = 2131165318;
			
			public const int ContactPhoneTextView = 2131165320;
			
			public const int ContactWebsiteTextView = 2131165321;
			
			public const int CreditCardCVC2EditText = 2131165333;
			
			public const int CreditCardCVC2TextView = 2131165332;
			
			public const int CreditCardCardNumberEditText = 2131165329;
			
			public const int CreditCardCardNumberTextView = 2131165328;
			
			public const int CreditCardExpireDateEditText = 2131165331;
			
			public const int CreditCardExpireDateTextView = 2131165330;
			
			public const int CreditCardPayButton = 2131165334;
			
			public const int CreditCard_DatePickerLinearLayout = 2131165325;
			
			public const int CreditCard_DatePickerMonthNumberPicker = 2131165326;
			
			public const int CreditCard_DatePickerYearNumberPicker = 2131165327;
			
			public const int DeliveryTypeCellSubtitleTextView = 2131165337;
			
			public const int DeliveryTypeCellTitleTextView = 2131165336;
			
			public const int DeliveryTypeScreenDeliveryTypeListView = 2131165338;
			
			public const int FeedbackScreenCleanlinessRatingBar = 2131165351;
			
			public const int FeedbackScreenCleanlinessTextView = 2131165350;
			
			public const int FeedbackScreenEmailEditText = 2131165355;
			
			public const int FeedbackScreenEmailTextView = 2131165354;
			
			public const int FeedbackScreenEmployeeRatingBar = 2131165345;
			
			public const int FeedbackScreenEmployeeTextView = 2131165344;
			
			public const int FeedbackScreenMessageEditText = 2131165353;
			
			public const int FeedbackScreenMessageTextView = 2131165352;
			
			public const int FeedbackScreenPresentationRatingBar = 2131165343;
			
			public const int FeedbackScreenPresentationTextView = 2131165342;
			
			public const int FeedbackScreenPriceRatingBar = 2131165349;
			
			public const int FeedbackScreenPriceTextView = 2131165348;
			
			public const int FeedbackScreenSendButton = 2131165356;
			
			public const int FeedbackScreenSpeedRatingBar = 2131165347;
			
			public const int FeedbackScreenSpeedTextView = 2131165346;
			
			public const int FeedbackScreenTasteRatingBar = 2131165341;
			
			public const int FeedbackScreenTasteTextView = 2131165340;
			
			public const int GbAddAddressAddressTypeButton = 2131165359;
			
			public const int GbAddAddressAddressTypeTextView = 2131165358;
			
			public const int GbAddAddressCityEditText = 2131165363;
			
			public const int GbAddAddressCityTextView = 2131165362;
			
			public const int GbAddAddressMainScrollView = 2131165357;
			
			public const int GbAddAddressPhoneEditText = 2131165367;
			
			public const int GbAddAddressPhoneTextView = 2131165366;
			
			public const int GbAddAddressPostCodeEditText = 2131165365;
			
			public const int GbAddAddressPostCodeTextView = 2131165364;
			
			public const int GbAddAddressSaveButton = 2131165368;
			
			public const int GbAddAddressStreetAddressEditText = 2131165361;
			
			public const int GbAddAddressStreetAddressTextView = 2131165360;
			
			public const int GbAddressCellAddressTypeTextView = 2131165369;
			
			public const int GbAddressCellArrowImageView = 2131165373;
			
			public const int GbAddressCellPhoneNumberTextView = 2131165372;
			
			public const int GbAddressCellPostCodeAndCityTextView = 2131165370;
			
			public const int GbAddressCellStreetAddressTextView = 2131165371;
			
			public const int GbAddressScreenAddAddressButton = 2131165375;
			
			public const int GbAddressScreenAddressListView = 2131165374;
			
			public const int GbDeliveryAreaCellMinAmountTextView = 2131165378;
			
			public const int GbDeliveryAreaCellMinAmountTitleTextView = 2131165377;
			
			public const int GbDeliveryAreaScreenDeliveryAreaListView = 2131165379;
			
			public const int GbPostCodeAndNameTextView = 2131165376;
			
			public const int HomeAccountButton = 2131165385;
			
			public const int HomeAnnouncementListView = 2131165386;
			
			public const int HomeContactButton = 2131165382;
			
			public const int HomeFeedbackButton = 2131165384;
			
			public const int HomeLogoImageView = 2131165380;
			
			public const int HomeMenuButton = 2131165381;
			
			public const int HomeReservationButton = 2131165383;
			
			public const int LocationCellStatusTextView = 2131165390;
			
			public const int LocationCellSubtitleTextView = 2131165388;
			
			public const int LocationCellTitleTextView = 2131165387;
			
			public const int LocationCellWorkingHourTextView = 2131165391;
			
			public const int LocationMapFragment = 2131165392;
			
			public const int LocationScreenLocationListView = 2131165393;
			
			public const int LoginEmailEditText = 2131165395;
			
			public const int LoginEmailTextView = 2131165394;
			
			public const int LoginLoginButton = 2131165398;
			
			public const int LoginLostPasswordTextView = 2131165399;
			
			public const int LoginPasswordEditText = 2131165397;
			
			public const int LoginPasswordTextView = 2131165396;
			
			public const int LostPasswordEmailEditText = 2131165401;
			
			public const int LostPasswordEmailTextView = 2131165400;
			
			public const int LostPasswordRequestButton = 2131165402;
			
			public const int MainScrollView = 2131165339;
			
			public const int MultiSelectOptionCellOptionValueCheckBox = 2131165408;
			
			public const int MultiSelectOptionScreenOptionListView = 2131165409;
			
			public const int NumberOfPeopleCellNumberOfPeopleTextView = 2131165410;
			
			public const int NumberOfPeopleScreenNumberOfPeopleListView = 2131165411;
			
			public const int OptionItemSpinner = 2131165469;
			
			public const int OrderScreenAddToCartButton = 2131165421;
			
			public const int OrderScreenMainLinearLayout = 2131165413;
			
			public const int OrderScreenMainRelativeLayout = 2131165412;
			
			public const int OrderScreenNameTextView = 2131165415;
			
			public const int OrderScreenProductWebImageView = 2131165414;
			
			public const int OrderScreenQuantitySpinner = 2131165417;
			
			public const int OrderScreenShortDescriptionTextView = 2131165416;
			
			public const int OrderScreenTotalPriceTextView = 2131165420;
			
			public const int OrderScreenTotalPriceTitleTextView = 2131165419;
			
			public const int PayPalScreenPayPalWebView = 2131165427;
			
			public const int PaymentMethodCellArrowImageView = 2131165425;
			
			public const int PaymentMethodCellDescriptionTextView = 2131165424;
			
			public const int PaymentMethodCellNameTextView = 2131165423;
			
			public const int PaymentMethodScreenPaymentMethodListView = 2131165426;
			
			public const int ProductCellArrowImageView = 2131165432;
			
			public const int ProductCellPriceTextView = 2131165431;
			
			public const int ProductCellProductWebImageView = 2131165428;
			
			public const int ProductCellSubtitleTextView = 2131165430;
			
			public const int ProductCellTitleLinearLayout = 2131165422;
			
			public const int ProductCellTitleTextView = 2131165429;
			
			public const int ProductImageScreenProductImageView = 2131165433;
			
			public const int ProductScreenProductListView = 2131165434;
			
			public const int RegisterEmailEditText = 2131165438;
			
			public const int RegisterEmailTextView = 2131165437;
			
			public const int RegisterFullNameEditText = 2131165436;
			
			public const int RegisterFullNameTextView = 2131165435;
			
			public const int RegisterPasswordEditText = 2131165440;
			
			public const int RegisterPasswordTextView = 2131165439;
			
			public const int RegisterRegisterButton = 2131165441;
			
			public const int ReservationDateButton = 2131165444;
			
			public const int ReservationDateTextView = 2131165443;
			
			public const int ReservationNoteEditText = 2131165452;
			
			public const int ReservationNoteTextView = 2131165451;
			
			public const int ReservationNumberOfPeopleSpinner = 2131165448;
			
			public const int ReservationNumberOfPeopleTextView = 2131165447;
			
			public const int ReservationPhoneEditText = 2131165450;
			
			public const int ReservationPhoneTextView = 2131165449;
			
			public const int ReservationSaveButton = 2131165453;
			
			public const int ReservationTimeButton = 2131165446;
			
			public const int ReservationTimeTextView = 2131165445;
			
			public const int ResetPasswordActivationCodeEditText = 2131165456;
			
			public const int ResetPasswordActivationCodeTextView = 2131165455;
			
			public const int ResetPasswordConfirmPasswordEditText = 2131165460;
			
			public const int ResetPasswordConfirmPasswordTextView = 2131165459;
			
			public const int ResetPasswordInformationTextView = 2131165454;
			
			public const int ResetPasswordPasswordEditText = 2131165458;
			
			public const int ResetPasswordPasswordTextView = 2131165457;
			
			public const int ResetPasswordResetButton = 2131165461;
			
			public const int RestaurantCellDeliveryDistrictsButton = 2131165466;
			
			public const int RestaurantCellPaymentMethodsButton = 2131165467;
			
			public const int RestaurantCellStatusTextView = 2131165464;
			
			public const int RestaurantCellSubtitleTextView = 2131165463;
			
			public const int RestaurantCellTitleTextView = 2131165462;
			
			public const int RestaurantCellWorkingHourTextView = 2131165465;
			
			public const int RestaurantCellWorkingHoursButton = 2131165468;
			
			public const int TrAddAddressAddressTypeButton = 2131165472;
			
			public const int TrAddAddressAddressTypeTextView = 2131165471;
			
			public const int TrAddAddressCityButton = 2131165474;
			
			public const int TrAddAddressCityTextView = 2131165473;
			
			public const int TrAddAddressCountyButton = 2131165476;
			
			public const int TrAddAddressCountyTextView = 2131165475;
			
			public const int TrAddAddressDirectionsEditText = 2131165482;
			
			public const int TrAddAddressDirectionsTextView = 2131165481;
			
			public const int TrAddAddressDistrictButton = 2131165478;
			
			public const int TrAddAddressDistrictTextView = 2131165477;
			
			public const int TrAddAddressMainScrollView = 2131165470;
			
			public const int TrAddAddressPhoneEditText = 2131165484;
			
			public const int TrAddAddressPhoneTextView = 2131165483;
			
			public const int TrAddAddressSaveButton = 2131165485;
			
			public const int TrAddAddressStreetAddressEditText = 2131165480;
			
			public const int TrAddAddressStreetAddressTextView = 2131165479;
			
			public const int TrAddressCellAddressTypeTextView = 2131165486;
			
			public const int TrAddressCellArrowImageView = 2131165490;
			
			public const int TrAddressCellCityCountyDistrictTextView = 2131165487;
			
			public const int TrAddressCellPhoneNumberTextView = 2131165489;
			
			public const int TrAddressCellStreetAddressTextView = 2131165488;
			
			public const int TrAddressScreenAddAddressButton = 2131165492;
			
			public const int TrAddressScreenAddressListView = 2131165491;
			
			public const int TrCityCellCityNameTextView = 2131165493;
			
			public const int TrCityScreenCityListView = 2131165494;
			
			public const int TrCountyCellCountyNameTextView = 2131165495;
			
			public const int TrCountyScreenCountyListView = 2131165496;
			
			public const int TrDeliveryAreaCellCityAndCountyTextView = 2131165498;
			
			public const int TrDeliveryAreaCellDistrictTextView = 2131165497;
			
			public const int TrDeliveryAreaCellMinAmountTextView = 2131165500;
			
			public const int TrDeliveryAreaCellMinAmountTitleTextView = 2131165499;
			
			public const int TrDeliveryAreaScreenDeliveryAreaListView = 2131165501;
			
			public const int TrDistrictCellDistrictNameTextView = 2131165502;
			
			public const int TrDistrictScreenDistrictListView = 2131165503;
			
			public const int UpdateProfileEmailEditText = 2131165508;
			
			public const int UpdateProfileEmailTextView = 2131165507;
			
			public const int UpdateProfileFullNameEditText = 2131165506;
			
			public const int UpdateProfileFullNameTextView = 2131165505;
			
			public const int UpdateProfileMainLinearLayout = 2131165504;
			
			public const int UpdateProfileMobileEditText = 2131165510;
			
			public const int UpdateProfileMobileTextView = 2131165509;
			
			public const int UpdateProfileUpdateButton = 2131165511;
			
			public const int UsAddAddressAddressDetailEditText = 2131165518;
			
			public const int UsAddAddressAddressDetailTextView = 2131165517;
			
			public const int UsAddAddressAddressTypeButton = 2131165514;
			
			public const int UsAddAddressAddressTypeTextView = 2131165513;
			
			public const int UsAddAddressCityEditText = 2131165520;
			
			public const int UsAddAddressCityTextView = 2131165519;
			
			public const int UsAddAddressMainScrollView = 2131165512;
			
			public const int UsAddAddressPhoneEditText = 2131165526;
			
			public const int UsAddAddressPhoneTextView = 2131165525;
			
			public const int UsAddAddressSaveButton = 2131165527;
			
			public const int UsAddAddressStateButton = 2131165522;
			
			public const int UsAddAddressStateTextView = 2131165521;
			
			public const int UsAddAddressStreetAddressEditText = 2131165516;
			
			public const int UsAddAddressStreetAddressTextView = 2131165515;
			
			public const int UsAddAddressZipCodeEditText = 2131165524;
			
			public const int UsAddAddressZipCodeTextView = 2131165523;
			
			public const int UsAddressCellAddressTypeTextView = 2131165528;
			
			public const int UsAddressCellArrowImageView = 2131165532;
			
			public const int UsAddressCellCityStateZipCodeTextView = 2131165529;
			
			public const int UsAddressCellPhoneNumberTextView = 2131165531;
			
			public const int UsAddressCellStreetAddressTextView = 2131165530;
			
			public const int UsAddressScreenAddAddressButton = 2131165534;
			
			public const int UsAddressScreenAddressListView = 2131165533;
			
			public const int UsDeliveryAreaCellMinAmountTextView = 2131165537;
			
			public const int UsDeliveryAreaCellMinAmountTitleTextView = 2131165536;
			
			public const int UsDeliveryAreaCellZipCodeTextView = 2131165535;
			
			public const int UsDeliveryAreaScreenDeliveryAreaListView = 2131165538;
			
			public const int UsStateCellStateNameTextView = 2131165539;
			
			public const int UsStateScreenStateListView = 2131165540;
			
			public const int WorkingHourCellDayOfWeekTextView = 2131165541;
			
			public const int WorkingHourCellWorkingHourTextView = 2131165542;
			
			public const int WorkingHourScreenWorkingHourListView = 2131165543;
			
			public const int action_bar = 2131165215;
			
			public const int action_bar_activity_content = 2131165205;
			
			public const int action_bar_container = 2131165214;
			
			public const int action_bar_overlay_layout = 2131165218;
			
			public const int action_bar_root = 2131165213;
			
			public const int action_bar_subtitle = 2131165222;
			
			public const int action_bar_title = 2131165221;
			
			public const int action_context_bar = 2131165216;
			
			public const int action_menu_divider = 2131165206;
			
			public const int action_menu_presenter = 2131165207;
			
			public const int action_mode_close_button = 2131165223;
			
			public const int activity_chooser_view_content = 2131165224;
			
			public const int always = 2131165195;
			
			public const int beginning = 2131165201;
			
			public const int checkbox = 2131165232;
			
			public const int collapseActionView = 2131165197;
			
			public const int default_activity_button = 2131165227;
			
			public const int dialog = 2131165198;
			
			public const int disableHome = 2131165192;
			
			public const int dropdown = 2131165199;
			
			public const int edit_query = 2131165235;
			
			public const int end = 2131165203;
			
			public const int expand_activities_button = 2131165225;
			
			public const int expanded_menu = 2131165231;
			
			public const int home = 2131165204;
			
			public const int homeAsUp = 2131165189;
			
			public const int hybrid = 2131165212;
			
			public const int icon = 2131165229;
			
			public const int ifRoom = 2131165194;
			
			public const int image = 2131165226;
			
			public const int imageView1 = 2131165335;
			
			public const int linearLayout1 = 2131165389;
			
			public const int linearLayout2 = 2131165418;
			
			public const int listMode = 2131165185;
			
			public const int list_item = 2131165228;
			
			public const int media_route_control_frame = 2131165406;
			
			public const int media_route_disconnect_button = 2131165407;
			
			public const int media_route_list = 2131165403;
			
			public const int media_route_volume_layout = 2131165404;
			
			public const int media_route_volume_slider = 2131165405;
			
			public const int middle = 2131165202;
			
			public const int never = 2131165193;
			
			public const int none = 2131165200;
			
			public const int normal = 2131165184;
			
			public const int progress_circular = 2131165208;
			
			public const int progress_horizontal = 2131165209;
			
			public const int radio = 2131165234;
			
			public const int satellite = 2131165210;
			
			public const int scrollView1 = 2131165442;
			
			public const int search_badge = 2131165237;
			
			public const int search_bar = 2131165236;
			
			public const int search_button = 2131165238;
			
			public const int search_close_btn = 2131165243;
			
			public const int search_edit_frame = 2131165239;
			
			public const int search_go_btn = 2131165245;
			
			public const int search_mag_icon = 2131165240;
			
			public const int search_plate = 2131165241;
			
			public const int search_src_text = 2131165242;
			
			public const int search_voice_btn = 2131165246;
			
			public const int shortcut = 2131165233;
			
			public const int showCustom = 2131165191;
			
			public const int showHome = 2131165188;
			
			public const int showTitle = 2131165190;
			
			public const int split_action_bar = 2131165217;
			
			public const int submit_area = 2131165244;
			
			public const int tabMode = 2131165186;
			
			public const int terrain = 2131165211;
			
			public const int title = 2131165230;
			
			public const int top_action_bar = 2131165219;
			
			public const int up = 2131165220;
			
			public const int useLogo = 2131165187;
			
			public const int withText = 2131165196;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			public const int abc_max_action_buttons = 2131427328;
			
			public const int google_play_services_version = 2131427329;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_decor = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_decor_include = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_decor_overlay = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_bar_home = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_bar_tab = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_bar_tabbar = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_action_bar_title_item = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_action_bar_view_list_nav_layout = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_action_menu_item_layout = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_action_menu_layout = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_action_mode_bar = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_action_mode_close_item = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_activity_chooser_view = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_activity_chooser_view_include = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_activity_chooser_view_list_item = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_expanded_menu_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_checkbox = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_list_menu_item_icon = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_list_menu_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_list_menu_item_radio = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_popup_menu_item_layout = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_search_dropdown_item_icons_2line = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_search_view = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_simple_decor = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int account_landing_screen = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int account_summary_screen = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int activation_screen = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int address_type_cell = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int address_type_screen = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int announcement_cell = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int announcement_screen = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int cart_cell = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int cart_screen = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int category_cell = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int category_screen = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int change_password_screen = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int checkout_screen = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int contact_screen = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int creditcard_date_picker = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int creditcard_screen = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int delivery_type_cell = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int delivery_type_screen = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int feedback_screen = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int gb_add_address_screen = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int gb_address_cell = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int gb_address_screen = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int gb_delivery_area_cell = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int gb_delivery_area_screen = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int home_screen = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int location_cell = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int location_screen = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int login_screen = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int lost_password_screen = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int mr_media_route_chooser_dialog = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int mr_media_route_controller_dialog = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int mr_media_route_list_item = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int multi_select_option_cell = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int multi_select_option_screen = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int number_of_people_cell = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int number_of_people_screen = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int order_screen = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int payment_method_cell = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int payment_method_screen = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int paypal_screen = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int product_cell = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int product_image_screen = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int product_screen = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int register_screen = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int reservation_screen = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int reset_password_screen = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int restaurant_cell = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int spinner_dropdown = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int splash_screen = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int support_simple_spinner_dropdown_item = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int tr_add_address_screen = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int tr_address_cell = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int tr_address_screen = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int tr_city_cell = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int tr_city_screen = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int tr_county_cell = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int tr_county_screen = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int tr_delivery_area_cell = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int tr_delivery_area_screen = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int tr_district_cell = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int tr_district_screen = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int update_profile_screen = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int us_add_address_screen = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int us_address_cell = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int us_address_screen = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int us_delivery_area_cell = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int us_delivery_area_screen = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int us_state_cell = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int us_state_screen = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int working_hour_cell = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int working_hour_screen = 2130903134;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class String
		{
			
			public const int abc_action_bar_home_description = 2131099655;
			
			public const int abc_action_bar_up_description = 2131099656;
			
			public const int abc_action_menu_overflow_description = 2131099657;
			
			public const int abc_action_mode_done = 2131099654;
			
			public const int abc_activity_chooser_view_see_all = 2131099664;
			
			public const int abc_activitychooserview_choose_application = 2131099663;
			
			public const int abc_searchview_description_clear = 2131099660;
			
			public const int abc_searchview_description_query = 2131099659;
			
			public const int abc_searchview_description_search = 2131099658;
			
			public const int abc_searchview_description_submit = 2131099661;
			
			public const int abc_searchview_description_voice = 2131099662;
			
			public const int abc_shareactionprovider_share_with = 2131099666;
			
			public const int abc_shareactionprovider_share_with_application = 2131099665;
			
			public const int auth_client_needs_enabling_title = 2131099688;
			
			public const int auth_client_needs_installation_title = 2131099689;
			
			public const int auth_client_needs_update_title = 2131099690;
			
			public const int auth_client_play_services_err_notification_msg = 2131099691;
			
			public const int auth_client_requested_by_msg = 2131099692;
			
			public const int auth_client_using_bad_version_title = 2131099687;
			
			public const int common_google_play_services_enable_button = 2131099673;
			
			public const int common_google_play_services_enable_text = 2131099672;
			
			public const int common_google_play_services_enable_title = 2131099671;
			
			public const int common_google_play_services_install_button = 2131099670;
			
			public const int common_google_play_services_install_text_phone = 2131099668;
			
			public const int common_google_play_services_install_text_tablet = 2131099669;
			
			public const int common_google_play_services_install_title = 2131099667;
			
			public const int common_google_play_services_invalid_account_text = 2131099679;
			
			public const int common_google_play_services_invalid_account_title = 2131099678;
			
			public const int common_google_play_services_network_error_text = 2131099677;
			
			public const int common_google_play_services_network_error_title = 2131099676;
			
			public const int common_google_play_services_unknown_issue = 2131099680;
			
			public const int common_google_play_services_unsupported_date_text = 2131099683;
			
			public const int common_google_play_services_unsupported_text = 2131099682;
			
			public const int common_google_play_services_unsupported_title = 2131099681;
			
			public const int common_google_play_services_update_button = 2131099684;
			
			public const int common_google_play_services_update_text = 2131099675;
			
			public const int common_google_play_services_update_title = 2131099674;
			
			public const int common_signin_button_text = 2131099685;
			
			public const int common_signin_button_text_long = 2131099686;
			
			public const int library_name = 2131099694;
			
			public const int location_client_powered_by_google = 2131099693;
			
			public const int mr_media_route_button_content_description = 2131099650;
			
			public const int mr_media_route_chooser_searching = 2131099652;
			
			public const int mr_media_route_chooser_title = 2131099651;
			
			public const int mr_media_route_controller_disconnect = 2131099653;
			
			public const int mr_system_route_name = 2131099648;
			
			public const int mr_user_route_category_name = 2131099649;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			public const int CustomActionBarTheme = 2131034258;
			
			public const int MyActionBar = 2131034259;
			
			public const int MyActionBarTitleText = 2131034260;
			
			public const int TextAppearance_AppCompat_Base_CompactMenu_Dialog = 2131034216;
			
			public const int TextAppearance_AppCompat_Base_SearchResult = 2131034226;
			
			public const int TextAppearance_AppCompat_Base_SearchResult_Subtitle = 2131034228;
			
			public const int TextAppearance_AppCompat_Base_SearchResult_Title = 2131034227;
			
			public const int TextAppearance_AppCompat_Base_Widget_PopupMenu_Large = 2131034222;
			
			public const int TextAppearance_AppCompat_Base_Widget_PopupMenu_Small = 2131034223;
			
			public const int TextAppearance_AppCompat_Light_Base_SearchResult = 2131034229;
			
			public const int TextAppearance_AppCompat_Light_Base_SearchResult_Subtitle = 2131034231;
			
			public const int TextAppearance_AppCompat_Light_Base_SearchResult_Title = 2131034230;
			
			public const int TextAppearance_AppCompat_Light_Base_Widget_PopupMenu_Large = 2131034224;
			
			public const int TextAppearance_AppCompat_Light_Base_Widget_PopupMenu_Small = 2131034225;
			
			public const int TextAppearance_AppCompat_Light_SearchResult_Subtitle = 2131034170;
			
			public const int TextAppearance_AppCompat_Light_SearchResult_Title = 2131034169;
			
			public const int TextAppearance_AppCompat_Light_Widget_PopupMenu_Large = 2131034165;
			
			public const int TextAppearance_AppCompat_Light_Widget_PopupMenu_Small = 2131034166;
			
			public const int TextAppearance_AppCompat_SearchResult_Subtitle = 2131034168;
			
			public const int TextAppearance_AppCompat_SearchResult_Title = 2131034167;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Menu = 2131034143;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Subtitle = 2131034123;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Subtitle_Inverse = 2131034125;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Title = 2131034122;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Title_Inverse = 2131034124;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Subtitle = 2131034147;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Subtitle_Inverse = 2131034149;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Title = 2131034146;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Title_Inverse = 2131034148;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Menu = 2131034201;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Subtitle = 2131034203;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Subtitle_Inverse = 2131034205;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Title = 2131034202;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Title_Inverse = 2131034204;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Subtitle = 2131034198;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Subtitle_Inverse = 2131034200;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Title = 2131034197;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Title_Inverse = 2131034199;
			
			public const int TextAppearance_AppCompat_Widget_Base_DropDownItem = 2131034214;
			
			public const int TextAppearance_AppCompat_Widget_DropDownItem = 2131034150;
			
			public const int TextAppearance_AppCompat_Widget_PopupMenu_Large = 2131034163;
			
			public const int TextAppearance_AppCompat_Widget_PopupMenu_Small = 2131034164;
			
			public const int TextAppearance_Widget_AppCompat_Base_ExpandedMenu_Item = 2131034215;
			
			public const int TextAppearance_Widget_AppCompat_ExpandedMenu_Item = 2131034157;
			
			public const int Theme_AppCompat = 2131034236;
			
			public const int Theme_AppCompat_Base_CompactMenu = 2131034248;
			
			public const int Theme_AppCompat_Base_CompactMenu_Dialog = 2131034249;
			
			public const int Theme_AppCompat_CompactMenu = 2131034241;
			
			public const int Theme_AppCompat_CompactMenu_Dialog = 2131034242;
			
			public const int Theme_AppCompat_DialogWhenLarge = 2131034239;
			
			public const int Theme_AppCompat_Light = 2131034237;
			
			public const int Theme_AppCompat_Light_DarkActionBar = 2131034238;
			
			public const int Theme_AppCompat_Light_DialogWhenLarge = 2131034240;
			
			public const int Theme_Base = 2131034243;
			
			public const int Theme_Base_AppCompat = 2131034245;
			
			public const int Theme_Base_AppCompat_Dialog_FixedSize = 2131034252;
			
			public const int Theme_Base_AppCompat_Dialog_Light_FixedSize = 2131034253;
			
			public const int Theme_Base_AppCompat_DialogWhenLarge = 2131034250;
			
			public const int Theme_Base_AppCompat_DialogWhenLarge_Base = 2131034254;
			
			public const int Theme_Base_AppCompat_Light = 2131034246;
			
			public const int Theme_Base_AppCompat_Light_DarkActionBar = 2131034247;
			
			public const int Theme_Base_AppCompat_Light_DialogWhenLarge = 2131034251;
			
			public const int Theme_Base_AppCompat_Light_DialogWhenLarge_Base = 2131034255;
			
			public const int Theme_Base_Light = 2131034244;
			
			public const int Theme_MediaRouter = 2131034115;
			
			public const int Theme_MediaRouter_Light = 2131034116;
			
			public const int Theme_Splash = 2131034112;
			
			public const int Widget_AppCompat_ActionBar = 2131034117;
			
			public const int Widget_AppCompat_ActionBar_Solid = 2131034119;
			
			public const int Widget_AppCompat_ActionBar_TabBar = 2131034134;
			
			public const int Widget_AppCompat_ActionBar_TabText = 2131034140;
			
			public const int Widget_AppCompat_ActionBar_TabView = 2131034137;
			
			public const int Widget_AppCompat_ActionButton = 2131034128;
			
			public const int Widget_AppCompat_ActionButton_CloseMode = 2131034130;
			
			public const int Widget_AppCompat_ActionButton_Overflow = 2131034132;
			
			public const int Widget_AppCompat_ActionMode = 2131034144;
			
			public const int Widget_AppCompat_ActivityChooserView = 2131034173;
			
			public const int Widget_AppCompat_AutoCompleteTextView = 2131034171;
			
			public const int Widget_AppCompat_Base_ActionBar = 2131034175;
			
			public const int Widget_AppCompat_Base_ActionBar_Solid = 2131034177;
			
			public const int Widget_AppCompat_Base_ActionBar_TabBar = 2131034186;
			
			public const int Widget_AppCompat_Base_ActionBar_TabText = 2131034192;
			
			public const int Widget_AppCompat_Base_ActionBar_TabView = 2131034189;
			
			public const int Widget_AppCompat_Base_ActionButton = 2131034180;
			
			public const int Widget_AppCompat_Base_ActionButton_CloseMode = 2131034182;
			
			public const int Widget_AppCompat_Base_ActionButton_Overflow = 2131034184;
			
			public const int Widget_AppCompat_Base_ActionMode = 2131034195;
			
			public const int Widget_AppCompat_Base_ActivityChooserView = 2131034234;
			
			public const int Widget_AppCompat_Base_AutoCompleteTextView = 2131034232;
			
			public const int Widget_AppCompat_Base_DropDownItem_Spinner = 2131034210;
			
			public const int Widget_AppCompat_Base_ListPopupWindow = 2131034218;
			
			public const int Widget_AppCompat_Base_ListView_DropDown = 2131034212;
			
			public const int Widget_AppCompat_Base_ListView_Menu = 2131034217;
			
			public const int Widget_AppCompat_Base_PopupMenu = 2131034220;
			
			public const int Widget_AppCompat_Base_ProgressBar = 2131034207;
			
			public const int Widget_AppCompat_Base_ProgressBar_Horizontal = 2131034206;
			
			public const int Widget_AppCompat_Base_Spinner = 2131034208;
			
			public const int Widget_AppCompat_DropDownItem_Spinner = 2131034153;
			
			public const int Widget_AppCompat_Light_ActionBar = 2131034118;
			
			public const int Widget_AppCompat_Light_ActionBar_Solid = 2131034120;
			
			public const int Widget_AppCompat_Light_ActionBar_Solid_Inverse = 2131034121;
			
			public const int Widget_AppCompat_Light_ActionBar_TabBar = 2131034135;
			
			public const int Widget_AppCompat_Light_ActionBar_TabBar_Inverse = 2131034136;
			
			public const int Widget_AppCompat_Light_ActionBar_TabText = 2131034141;
			
			public const int Widget_AppCompat_Light_ActionBar_TabText_Inverse = 2131034142;
			
			public const int Widget_AppCompat_Light_ActionBar_TabView = 2131034138;
			
			public const int Widget_AppCompat_Light_ActionBar_TabView_Inverse = 2131034139;
			
			public const int Widget_AppCompat_Light_ActionButton = 2131034129;
			
			public const int Widget_AppCompat_Light_ActionButton_CloseMode = 2131034131;
			
			public const int Widget_AppCompat_Light_ActionButton_Overflow = 2131034133;
			
			public const int Widget_AppCompat_Light_ActionMode_Inverse = 2131034145;
			
			public const int Widget_AppCompat_Light_ActivityChooserView = 2131034174;
			
			public const int Widget_AppCompat_Light_AutoCompleteTextView = 2131034172;
			
			public const int Widget_AppCompat_Light_Base_ActionBar = 2131034176;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_Solid = 2131034178;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_Solid_Inverse = 2131034179;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabBar = 2131034187;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabBar_Inverse = 2131034188;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabText = 2131034193;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabText_Inverse = 2131034194;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabView = 2131034190;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabView_Inverse = 2131034191;
			
			public const int Widget_AppCompat_Light_Base_ActionButton = 2131034181;
			
			public const int Widget_AppCompat_Light_Base_ActionButton_CloseMode = 2131034183;
			
			public const int Widget_AppCompat_Light_Base_ActionButton_Overflow = 2131034185;
			
			public const int Widget_AppCompat_Light_Base_ActionMode_Inverse = 2131034196;
			
			public const int Widget_AppCompat_Light_Base_ActivityChooserView = 2131034235;
			
			public const int Widget_AppCompat_Light_Base_AutoCompleteTextView = 2131034233;
			
			public const int Widget_AppCompat_Light_Base_DropDownItem_Spinner = 2131034211;
			
			public const int Widget_AppCompat_Light_Base_ListPopupWindow = 2131034219;
			
			public const int Widget_AppCompat_Light_Base_ListView_DropDown = 2131034213;
			
			public const int Widget_AppCompat_Light_Base_PopupMenu = 2131034221;
			
			public const int Widget_AppCompat_Light_Base_Spinner = 2131034209;
			
			public const int Widget_AppCompat_Light_DropDownItem_Spinner = 2131034154;
			
			public const int Widget_AppCompat_Light_ListPopupWindow = 2131034159;
			
			public const int Widget_AppCompat_Light_ListView_DropDown = 2131034156;
			
			public const int Widget_AppCompat_Light_PopupMenu = 2131034161;
			
			public const int Widget_AppCompat_Light_Spinner_DropDown_ActionBar = 2131034152;
			
			public const int Widget_AppCompat_ListPopupWindow = 2131034158;
			
			public const int Widget_AppCompat_ListView_DropDown = 2131034155;
			
			public const int Widget_AppCompat_ListView_Menu = 2131034162;
			
			public const int Widget_AppCompat_PopupMenu = 2131034160;
			
			public const int Widget_AppCompat_ProgressBar = 2131034127;
			
			public const int Widget_AppCompat_ProgressBar_Horizontal = 2131034126;
			
			public const int Widget_AppCompat_Spinner_DropDown_ActionBar = 2131034151;
			
			public const int Widget_MediaRouter_Light_MediaRouteButton = 2131034114;
			
			public const int Widget_MediaRouter_MediaRouteButton = 2131034113;
			
			public const int customRatingBar = 2131034256;
			
			public const int customToggleButton = 2131034257;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
			
			public static int[] ActionBar = new int[] {
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016,
					2130772017,
					2130772018,
					2130772019,
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026,
					2130772027,
					2130772028};
			
			public const int ActionBar_background = 10;
			
			public const int ActionBar_backgroundSplit = 12;
			
			public const int ActionBar_backgroundStacked = 11;
			
			public const int ActionBar_customNavigationLayout = 13;
			
			public const int ActionBar_displayOptions = 3;
			
			public const int ActionBar_divider = 9;
			
			public const int ActionBar_height = 1;
			
			public const int ActionBar_homeLayout = 14;
			
			public const int ActionBar_icon = 7;
			
			public const int ActionBar_indeterminateProgressStyle = 16;
			
			public const int ActionBar_itemPadding = 18;
			
			public const int ActionBar_logo = 8;
			
			public const int ActionBar_navigationMode = 2;
			
			public const int ActionBar_progressBarPadding = 17;
			
			public const int ActionBar_progressBarStyle = 15;
			
			public const int ActionBar_subtitle = 4;
			
			public const int ActionBar_subtitleTextStyle = 6;
			
			public const int ActionBar_title = 0;
			
			public const int ActionBar_titleTextStyle = 5;
			
			public static int[] ActionBarLayout = new int[] {
					16842931};
			
			public const int ActionBarLayout_android_layout_gravity = 0;
			
			public static int[] ActionBarWindow = new int[] {
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979};
			
			public const int ActionBarWindow_windowActionBar = 0;
			
			public const int ActionBarWindow_windowActionBarOverlay = 1;
			
			public const int ActionBarWindow_windowFixedHeightMajor = 6;
			
			public const int ActionBarWindow_windowFixedHeightMinor = 4;
			
			public const int ActionBarWindow_windowFixedWidthMajor = 3;
			
			public const int ActionBarWindow_windowFixedWidthMinor = 5;
			
			public const int ActionBarWindow_windowSplitActionBar = 2;
			
			public static int[] ActionMenuItemView = new int[] {
					16843071};
			
			public const int ActionMenuItemView_android_minWidth = 0;
			
			public static int[] ActionMenuView;
			
			public static int[] ActionMode = new int[] {
					2130772011,
					2130772015,
					2130772016,
					2130772020,
					2130772022};
			
			public const int ActionMode_background = 3;
			
			public const int ActionMode_backgroundSplit = 4;
			
			public const int ActionMode_height = 0;
			
			public const int ActionMode_subtitleTextStyle = 2;
			
			public const int ActionMode_titleTextStyle = 1;
			
			public static int[] ActivityChooserView = new int[] {
					2130772079,
					2130772080};
			
			public const int ActivityChooserView_expandActivityOverflowButtonDrawable = 1;
			
			public const int ActivityChooserView_initialActivityCount = 0;
			
			public static int[] AdsAttrs = new int[] {
					2130772083,
					2130772084,
					2130772085};
			
			public const int AdsAttrs_adSize = 0;
			
			public const int AdsAttrs_adSizes = 1;
			
			public const int AdsAttrs_adUnitId = 2;
			
			public static int[] CompatTextView = new int[] {
					2130772082};
			
			public const int CompatTextView_textAllCaps = 0;
			
			public static int[] LinearLayoutICS = new int[] {
					2130772019,
					2130772058,
					2130772059};
			
			public const int LinearLayoutICS_divider = 0;
			
			public const int LinearLayoutICS_dividerPadding = 2;
			
			public const int LinearLayoutICS_showDividers = 1;
			
			public static int[] MapAttrs = new int[] {
					2130772086,
					2130772087,
					2130772088,
					2130772089,
					2130772090,
					2130772091,
					2130772092,
					2130772093,
					2130772094,
					2130772095,
					2130772096,
					2130772097,
					2130772098,
					2130772099};
			
			public const int MapAttrs_cameraBearing = 1;
			
			public const int MapAttrs_cameraTargetLat = 2;
			
			public const int MapAttrs_cameraTargetLng = 3;
			
			public const int MapAttrs_cameraTilt = 4;
			
			public const int MapAttrs_cameraZoom = 5;
			
			public const int MapAttrs_mapType = 0;
			
			public const int MapAttrs_uiCompass = 6;
			
			public const int MapAttrs_uiRotateGestures = 7;
			
			public const int MapAttrs_uiScrollGestures = 8;
			
			public const int MapAttrs_uiTiltGestures = 9;
			
			public const int MapAttrs_uiZoomControls = 10;
			
			public const int MapAttrs_uiZoomGestures = 11;
			
			public const int MapAttrs_useViewLifecycle = 12;
			
			public const int MapAttrs_zOrderOnTop = 13;
			
			public static int[] MediaRouteButton = new int[] {
					16843071,
					16843072,
					2130771968};
			
			public const int MediaRouteButton_android_minHeight = 1;
			
			public const int MediaRouteButton_android_minWidth = 0;
			
			public const int MediaRouteButton_externalRouteEnabledDrawable = 2;
			
			public static int[] MenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
			
			public const int MenuGroup_android_checkableBehavior = 5;
			
			public const int MenuGroup_android_enabled = 0;
			
			public const int MenuGroup_android_id = 1;
			
			public const int MenuGroup_android_menuCategory = 3;
			
			public const int MenuGroup_android_orderInCategory = 4;
			
			public const int MenuGroup_android_visible = 2;
			
			public static int[] MenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					2130772050,
					2130772051,
					2130772052,
					2130772053};
			
			public const int MenuItem_actionLayout = 14;
			
			public const int MenuItem_actionProviderClass = 16;
			
			public const int MenuItem_actionViewClass = 15;
			
			public const int MenuItem_android_alphabeticShortcut = 9;
			
			public const int MenuItem_android_checkable = 11;
			
			public const int MenuItem_android_checked = 3;
			
			public const int MenuItem_android_enabled = 1;
			
			public const int MenuItem_android_icon = 0;
			
			public const int MenuItem_android_id = 2;
			
			public const int MenuItem_android_menuCategory = 5;
			
			public const int MenuItem_android_numericShortcut = 10;
			
			public const int MenuItem_android_onClick = 12;
			
			public const int MenuItem_android_orderInCategory = 6;
			
			public const int MenuItem_android_title = 7;
			
			public const int MenuItem_android_titleCondensed = 8;
			
			public const int MenuItem_android_visible = 4;
			
			public const int MenuItem_showAsAction = 13;
			
			public static int[] MenuView = new int[] {
					16842926,
					16843052,
					16843053,
					16843054,
					16843055,
					16843056,
					16843057,
					16843829};
			
			public const int MenuView_android_headerBackground = 4;
			
			public const int MenuView_android_horizontalDivider = 2;
			
			public const int MenuView_android_itemBackground = 5;
			
			public const int MenuView_android_itemIconDisabledAlpha = 6;
			
			public const int MenuView_android_itemTextAppearance = 1;
			
			public const int MenuView_android_preserveIconSpacing = 7;
			
			public const int MenuView_android_verticalDivider = 3;
			
			public const int MenuView_android_windowAnimationStyle = 0;
			
			public static int[] SearchView = new int[] {
					16843039,
					16843296,
					16843364,
					2130772063,
					2130772064};
			
			public const int SearchView_android_maxWidth = 0;
			
			public const int SearchView_android_imeOptions = 2;
			
			public const int SearchView_android_inputType = 1;
			
			public const int SearchView_iconifiedByDefault = 3;
			
			public const int SearchView_queryHint = 4;
			
			public static int[] Spinner = new int[] {
					16842927,
					16843125,
					16843126,
					16843362,
					16843436,
					16843437,
					2130772054,
					2130772055,
					2130772056,
					2130772057};
			
			public const int Spinner_android_dropDownHorizontalOffset = 4;
			
			public const int Spinner_android_dropDownSelector = 1;
			
			public const int Spinner_android_dropDownVerticalOffset = 5;
			
			public const int Spinner_android_dropDownWidth = 3;
			
			public const int Spinner_android_gravity = 0;
			
			public const int Spinner_android_popupBackground = 2;
			
			public const int Spinner_disableChildrenWhenDisabled = 9;
			
			public const int Spinner_popupPromptView = 8;
			
			public const int Spinner_prompt = 6;
			
			public const int Spinner_spinnerMode = 7;
			
			public static int[] Theme = new int[] {
					2130772044,
					2130772045,
					2130772046,
					2130772047,
					2130772048,
					2130772049};
			
			public const int Theme_actionDropDownStyle = 0;
			
			public const int Theme_dropdownListPreferredItemHeight = 1;
			
			public const int Theme_listChoiceBackgroundIndicator = 5;
			
			public const int Theme_panelMenuListTheme = 4;
			
			public const int Theme_panelMenuListWidth = 3;
			
			public const int Theme_popupMenuStyle = 2;
			
			public static int[] View = new int[] {
					16842970,
					2130772029,
					2130772030};
			
			public const int View_android_focusable = 0;
			
			public const int View_paddingEnd = 2;
			
			public const int View_paddingStart = 1;
		}
	}
}
#pragma warning restore 1591
