#pragma warning disable 1591

namespace Magnet.Mobile.Droid.RennoVan {
	
	
	public partial class Resource {
		
		public class Id {
			
			public const int ALT = 2131492929;
			
			public const int AccountLandingExistingAccountTextView = 2131493031;
			
			public const int AccountLandingLoginButton = 2131493032;
			
			public const int AccountLandingLogoImageView = 2131493029;
			
			public const int AccountLandingRegisterButton = 2131493030;
			
			public const int AccountSummaryAddressButton = 2131493044;
			
			public const int AccountSummaryChangePasswordButton = 2131493043;
			
			public const int AccountSummaryEmailTextView = 2131493037;
			
			public const int AccountSummaryEmailTitleTextView = 2131493036;
			
			public const int AccountSummaryFullNameTextView = 2131493035;
			
			public const int AccountSummaryFullNameTitleTextView = 2131493034;
			
			public const int AccountSummaryLogoutButton = 2131493045;
			
			public const int AccountSummaryMainLinearLayout = 2131493033;
			
			public const int AccountSummaryMobileTextView = 2131493039;
			
			public const int AccountSummaryMobileTitleTextView = 2131493038;
			
			public const int AccountSummaryPointTextView = 2131493041;
			
			public const int AccountSummaryPointTitleTextView = 2131493040;
			
			public const int AccountSummaryUpdateProfileButton = 2131493042;
			
			public const int ActivationScreenActivateButton = 2131493048;
			
			public const int ActivationScreenActivationCodeEditText = 2131493047;
			
			public const int ActivationScreenInformationTextView = 2131493046;
			
			public const int AddAddressScreenAddressTypeButton = 2131493051;
			
			public const int AddAddressScreenAddressTypeLinearLayout = 2131493050;
			
			public const int AddAddressScreenCityTownIDButton = 2131493063;
			
			public const int AddAddressScreenCityTownIDLinearLayout = 2131493062;
			
			public const int AddAddressScreenCityTownNameEditText = 2131493065;
			
			public const int AddAddressScreenCityTownNameLinearLayout = 2131493064;
			
			public const int AddAddressScreenCountryPhoneCodeTextView = 2131493074;
			
			public const int AddAddressScreenDirectionsEditText = 2131493073;
			
			public const int AddAddressScreenDirectionsLinearLayout = 2131493072;
			
			public const int AddAddressScreenDistrictIDButton = 2131493067;
			
			public const int AddAddressScreenDistrictIDLinearLayout = 2131493066;
			
			public const int AddAddressScreenDistrictNameEditText = 2131493069;
			
			public const int AddAddressScreenDistrictNameLinearLayout = 2131493068;
			
			public const int AddAddressScreenMainScrollView = 2131493049;
			
			public const int AddAddressScreenPhoneEditText = 2131493075;
			
			public const int AddAddressScreenPostalCodeEditText = 2131493071;
			
			public const int AddAddressScreenPostalCodeLinearLayout = 2131493070;
			
			public const int AddAddressScreenSaveButton = 2131493076;
			
			public const int AddAddressScreenStateProvinceIDButton = 2131493059;
			
			public const int AddAddressScreenStateProvinceIDLinearLayout = 2131493058;
			
			public const int AddAddressScreenStateProvinceNameEditText = 2131493061;
			
			public const int AddAddressScreenStateProvinceNameLinearLayout = 2131493060;
			
			public const int AddAddressScreenStreet1EditText = 2131493053;
			
			public const int AddAddressScreenStreet1LinearLayout = 2131493052;
			
			public const int AddAddressScreenStreet2EditText = 2131493055;
			
			public const int AddAddressScreenStreet2LinearLayout = 2131493054;
			
			public const int AddAddressScreenStreet3EditText = 2131493057;
			
			public const int AddAddressScreenStreet3LinearLayout = 2131493056;
			
			public const int AddressCellAddressTypeTextView = 2131493077;
			
			public const int AddressCellArrowImageView = 2131493081;
			
			public const int AddressCellPhoneNumberTextView = 2131493080;
			
			public const int AddressCellStateProvinceCityTownDistrictTextView = 2131493078;
			
			public const int AddressCellStreetAddressTextView = 2131493079;
			
			public const int AddressScreenAddAddressButton = 2131493083;
			
			public const int AddressScreenAddressListView = 2131493082;
			
			public const int AddressTypeCellAddressTypeTextView = 2131493084;
			
			public const int AddressTypeScreenAddressTypeListView = 2131493085;
			
			public const int AnnouncementCellTitleTextView = 2131493086;
			
			public const int CTRL = 2131492930;
			
			public const int CartCellHeadingTextView = 2131493091;
			
			public const int CartCellQuantityTextView = 2131493094;
			
			public const int CartCellSubHeadingTextView = 2131493092;
			
			public const int CartCellTotalTextView = 2131493093;
			
			public const int CartScreenCartListView = 2131493097;
			
			public const int CartScreenCheckOutButton = 2131493108;
			
			public const int CartScreenClearButton = 2131493105;
			
			public const int CartScreenDiscountTextView = 2131493101;
			
			public const int CartScreenDiscountTitleTextView = 2131493100;
			
			public const int CartScreenEmptyTextView = 2131493095;
			
			public const int CartScreenMainLinearLayout = 2131493096;
			
			public const int CartScreenPromotionTextView = 2131493102;
			
			public const int CartScreenSubTotalTextView = 2131493099;
			
			public const int CartScreenSubTotalTitleTextView = 2131493098;
			
			public const int CartScreenTaxTextView = 2131493104;
			
			public const int CartScreenTaxTitleTextView = 2131493103;
			
			public const int CartScreenTotalTextView = 2131493107;
			
			public const int CartScreenTotalTitleTextView = 2131493106;
			
			public const int CategoryListCellArrowImageView = 2131493111;
			
			public const int CategoryListCellCategoryWebImageView = 2131493109;
			
			public const int CategoryListCellTitleTextView = 2131493110;
			
			public const int CategoryScreenMainRecyclerView = 2131493112;
			
			public const int ChangePasswordChangeButton = 2131493116;
			
			public const int ChangePasswordConfirmNewPasswordEditText = 2131493115;
			
			public const int ChangePasswordNewPasswordEditText = 2131493114;
			
			public const int ChangePasswordPasswordEditText = 2131493113;
			
			public const int CheckoutCompletedScreenOkButton = 2131493125;
			
			public const int CheckoutCompletedScreenOrderStatusDetailTextView = 2131493120;
			
			public const int CheckoutCompletedScreenOrderStatusGifImageView = 2131493118;
			
			public const int CheckoutCompletedScreenOrderStatusImageView = 2131493117;
			
			public const int CheckoutCompletedScreenOrderStatusTextView = 2131493119;
			
			public const int CheckoutCompletedScreenRewardDetailTextView = 2131493124;
			
			public const int CheckoutCompletedScreenRewardIconImageView = 2131493122;
			
			public const int CheckoutCompletedScreenRewardLinearLayout = 2131493121;
			
			public const int CheckoutCompletedScreenRewardTitleTextView = 2131493123;
			
			public const int CheckoutScreenCheckOutButton = 2131493161;
			
			public const int CheckoutScreenCountryPhoneCodeTextView = 2131493147;
			
			public const int CheckoutScreenCouponCodeSpinner = 2131493139;
			
			public const int CheckoutScreenCouponCodeTextView = 2131493138;
			
			public const int CheckoutScreenDeliveryFeeLinearLayout = 2131493153;
			
			public const int CheckoutScreenDeliveryFeeTextView = 2131493155;
			
			public const int CheckoutScreenDeliveryFeeTitleTextView = 2131493154;
			
			public const int CheckoutScreenMainLinearLayout = 2131493126;
			
			public const int CheckoutScreenNoteEditText = 2131493152;
			
			public const int CheckoutScreenNoteTextView = 2131493151;
			
			public const int CheckoutScreenNumberOfPeopleLinearLayout = 2131493140;
			
			public const int CheckoutScreenNumberOfPeopleSpinner = 2131493142;
			
			public const int CheckoutScreenNumberOfPeopleTextView = 2131493141;
			
			public const int CheckoutScreenOrderDateLinearLayout = 2131493127;
			
			public const int CheckoutScreenOrderDateSpinner = 2131493129;
			
			public const int CheckoutScreenOrderDateTextView = 2131493128;
			
			public const int CheckoutScreenPaymentMethodLinearLayout = 2131493130;
			
			public const int CheckoutScreenPaymentMethodSpinner = 2131493132;
			
			public const int CheckoutScreenPaymentMethodTextView = 2131493131;
			
			public const int CheckoutScreenPhoneEditText = 2131493148;
			
			public const int CheckoutScreenPhoneTextView = 2131493146;
			
			public const int CheckoutScreenPointsTextView = 2131493135;
			
			public const int CheckoutScreenRewardPointLinearLayout = 2131493133;
			
			public const int CheckoutScreenSurchargeLinearLayout = 2131493156;
			
			public const int CheckoutScreenSurchargeTextView = 2131493158;
			
			public const int CheckoutScreenSurchargeTitleTextView = 2131493157;
			
			public const int CheckoutScreenTableLinearLayout = 2131493143;
			
			public const int CheckoutScreenTableSpinner = 2131493145;
			
			public const int CheckoutScreenTableTextView = 2131493144;
			
			public const int CheckoutScreenTotalTextView = 2131493160;
			
			public const int CheckoutScreenTotalTitleTextView = 2131493159;
			
			public const int CheckoutScreenUpdateMobileTextView = 2131493150;
			
			public const int CheckoutScreenUpdateMobileToggleButton = 2131493149;
			
			public const int CheckoutScreenUsePointsTextView = 2131493137;
			
			public const int CheckoutScreenUsePointsToggleButton = 2131493136;
			
			public const int CityTownCellCountyNameTextView = 2131493162;
			
			public const int CityTownScreenCountyListView = 2131493163;
			
			public const int ContactAddressTextView = 2131493165;
			
			public const int ContactCallButton = 2131493169;
			
			public const int ContactDirectionsButton = 2131493170;
			
			public const int ContactEmailTextView = 2131493168;
			
			public const int ContactMapFragment = 2131493164;
			
			public const int ContactPhoneTextView = 2131493166;
			
			public const int ContactWebsiteTextView = 2131493167;
			
			public const int CreditCardCVC2EditText = 2131493183;
			
			public const int CreditCardCardHolderEditText = 2131493180;
			
			public const int CreditCardCardHolderLinearLayout = 2131493179;
			
			public const int CreditCardCardNumberEditText = 2131493181;
			
			public const int CreditCardCardTabLayout = 2131493177;
			
			public const int CreditCardCellMainRadioButton = 2131493172;
			
			public const int CreditCardCellTitleTextView = 2131493171;
			
			public const int CreditCardExpireDateEditText = 2131493182;
			
			public const int CreditCardMainLinearLayout = 2131493176;
			
			public const int CreditCardNewCardLinearLayout = 2131493178;
			
			public const int CreditCardPayButton = 2131493189;
			
			public const int CreditCardPostalCodeEditText = 2131493185;
			
			public const int CreditCardPostalCodeLinearLayout = 2131493184;
			
			public const int CreditCardSaveCardLinearLayout = 2131493186;
			
			public const int CreditCardSaveCardSwitch = 2131493187;
			
			public const int CreditCardSavedCardsListView = 2131493188;
			
			public const int CreditCard_DatePickerLinearLayout = 2131493173;
			
			public const int CreditCard_DatePickerMonthNumberPicker = 2131493174;
			
			public const int CreditCard_DatePickerYearNumberPicker = 2131493175;
			
			public const int DeliveryAreaCellDeliveryFeeTextView = 2131493192;
			
			public const int DeliveryAreaCellDeliveryFeeTitleTextView = 2131493191;
			
			public const int DeliveryAreaCellMinAmountTextView = 2131493194;
			
			public const int DeliveryAreaCellMinAmountTitleTextView = 2131493193;
			
			public const int DeliveryAreaCellNameTextView = 2131493190;
			
			public const int DeliveryAreaScreenMainListView = 2131493195;
			
			public const int DistrictCellDistrictNameTextView = 2131493210;
			
			public const int DistrictScreenDistrictListView = 2131493211;
			
			public const int DropdownSpinner = 2131493361;
			
			public const int FUNCTION = 2131492931;
			
			public const int FeedbackScreenCleanlinessRatingBar = 2131493224;
			
			public const int FeedbackScreenCleanlinessTextView = 2131493223;
			
			public const int FeedbackScreenEmailEditText = 2131493228;
			
			public const int FeedbackScreenEmailTextView = 2131493227;
			
			public const int FeedbackScreenEmployeeRatingBar = 2131493218;
			
			public const int FeedbackScreenEmployeeTextView = 2131493217;
			
			public const int FeedbackScreenMessageEditText = 2131493226;
			
			public const int FeedbackScreenMessageTextView = 2131493225;
			
			public const int FeedbackScreenPresentationRatingBar = 2131493216;
			
			public const int FeedbackScreenPresentationTextView = 2131493215;
			
			public const int FeedbackScreenPriceRatingBar = 2131493222;
			
			public const int FeedbackScreenPriceTextView = 2131493221;
			
			public const int FeedbackScreenSendButton = 2131493229;
			
			public const int FeedbackScreenSpeedRatingBar = 2131493220;
			
			public const int FeedbackScreenSpeedTextView = 2131493219;
			
			public const int FeedbackScreenTasteRatingBar = 2131493214;
			
			public const int FeedbackScreenTasteTextView = 2131493213;
			
			public const int GenerateCodeScreenCodeHintTextView = 2131493230;
			
			public const int GenerateCodeScreenCodeImageView = 2131493231;
			
			public const int GenerateCodeScreenCodeTextView = 2131493232;
			
			public const int HomeAccountButton = 2131493239;
			
			public const int HomeContactButton = 2131493236;
			
			public const int HomeFeedbackButton = 2131493238;
			
			public const int HomeLogoImageView = 2131493233;
			
			public const int HomeMainViewPager = 2131493234;
			
			public const int HomeMenuButton = 2131493235;
			
			public const int HomeReservationButton = 2131493237;
			
			public const int LocationCellDeliveryStatusTextView = 2131493243;
			
			public const int LocationCellEatInStatusTextView = 2131493245;
			
			public const int LocationCellPickupStatusTextView = 2131493244;
			
			public const int LocationCellSubtitleTextView = 2131493241;
			
			public const int LocationCellTableOrderStatusTextView = 2131493246;
			
			public const int LocationCellTitleTextView = 2131493240;
			
			public const int LocationMapFragment = 2131493248;
			
			public const int LocationScreenLocationListView = 2131493249;
			
			public const int LocationScreenSearchEditText = 2131493247;
			
			public const int LocationSearchScreenLocationListView = 2131493251;
			
			public const int LocationSearchScreenSearchEditText = 2131493250;
			
			public const int LoginEmailEditText = 2131493252;
			
			public const int LoginLoginButton = 2131493254;
			
			public const int LoginLostPasswordTextView = 2131493255;
			
			public const int LoginPasswordEditText = 2131493253;
			
			public const int LostPasswordEmailEditText = 2131493256;
			
			public const int LostPasswordRequestButton = 2131493257;
			
			public const int META = 2131492932;
			
			public const int MainScrollView = 2131493212;
			
			public const int MoreCellIconImageView = 2131493258;
			
			public const int MoreCellTitleTextView = 2131493259;
			
			public const int MoreScreenMainListView = 2131493260;
			
			public const int MultiSelectOptionCellOptionValueCheckBox = 2131493261;
			
			public const int MultiSelectOptionScreenOptionListView = 2131493262;
			
			public const int NumberOfPeopleCellNumberOfPeopleTextView = 2131493282;
			
			public const int NumberOfPeopleScreenNumberOfPeopleListView = 2131493283;
			
			public const int OrderDetailScreenCartListView = 2131493285;
			
			public const int OrderDetailScreenCheckOutButton = 2131493296;
			
			public const int OrderDetailScreenClearButton = 2131493293;
			
			public const int OrderDetailScreenDiscountTextView = 2131493289;
			
			public const int OrderDetailScreenDiscountTitleTextView = 2131493288;
			
			public const int OrderDetailScreenMainLinearLayout = 2131493284;
			
			public const int OrderDetailScreenPromotionTextView = 2131493290;
			
			public const int OrderDetailScreenSubTotalTextView = 2131493287;
			
			public const int OrderDetailScreenSubTotalTitleTextView = 2131493286;
			
			public const int OrderDetailScreenTaxTextView = 2131493292;
			
			public const int OrderDetailScreenTaxTitleTextView = 2131493291;
			
			public const int OrderDetailScreenTotalTextView = 2131493295;
			
			public const int OrderDetailScreenTotalTitleTextView = 2131493294;
			
			public const int OrderMethodCellSubtitleTextView = 2131493298;
			
			public const int OrderMethodCellTitleTextView = 2131493297;
			
			public const int OrderMethodScreenMainListView = 2131493299;
			
			public const int OrderScreenAddToCartButton = 2131493309;
			
			public const int OrderScreenMainLinearLayout = 2131493301;
			
			public const int OrderScreenMainRelativeLayout = 2131493300;
			
			public const int OrderScreenNameTextView = 2131493303;
			
			public const int OrderScreenProductWebImageView = 2131493302;
			
			public const int OrderScreenQuantitySpinner = 2131493305;
			
			public const int OrderScreenShortDescriptionTextView = 2131493304;
			
			public const int OrderScreenTotalPriceTextView = 2131493308;
			
			public const int OrderScreenTotalPriceTitleTextView = 2131493307;
			
			public const int PaymentMethodCellArrowImageView = 2131493313;
			
			public const int PaymentMethodCellDescriptionTextView = 2131493312;
			
			public const int PaymentMethodCellNameTextView = 2131493311;
			
			public const int PaymentMethodScreenPaymentMethodListView = 2131493314;
			
			public const int ProductCellTitleLinearLayout = 2131493310;
			
			public const int ProductGridCellPriceTextView = 2131493317;
			
			public const int ProductGridCellProductWebImageView = 2131493315;
			
			public const int ProductGridCellTitleTextView = 2131493316;
			
			public const int ProductImageScreenProductImageView = 2131493318;
			
			public const int ProductListCellArrowImageView = 2131493324;
			
			public const int ProductListCellPriceTextView = 2131493323;
			
			public const int ProductListCellProductWebImageView = 2131493319;
			
			public const int ProductListCellSubtitleTextView = 2131493322;
			
			public const int ProductListCellTitleLinearLayout = 2131493320;
			
			public const int ProductListCellTitleTextView = 2131493321;
			
			public const int ProductScreenMainRecyclerView = 2131493325;
			
			public const int RedirectPaymentScreenMainWebView = 2131493326;
			
			public const int RegisterEmailEditText = 2131493328;
			
			public const int RegisterFullNameEditText = 2131493327;
			
			public const int RegisterPasswordEditText = 2131493329;
			
			public const int RegisterRegisterButton = 2131493330;
			
			public const int ReservationCountryPhoneCodeTextView = 2131493335;
			
			public const int ReservationDateButton = 2131493332;
			
			public const int ReservationNoteEditText = 2131493337;
			
			public const int ReservationNumberOfPeopleSpinner = 2131493334;
			
			public const int ReservationPhoneEditText = 2131493336;
			
			public const int ReservationSaveButton = 2131493338;
			
			public const int ReservationTimeButton = 2131493333;
			
			public const int ResetPasswordActivationCodeEditText = 2131493340;
			
			public const int ResetPasswordConfirmPasswordEditText = 2131493342;
			
			public const int ResetPasswordInformationTextView = 2131493339;
			
			public const int ResetPasswordPasswordEditText = 2131493341;
			
			public const int ResetPasswordResetButton = 2131493343;
			
			public const int RestaurantCellDeliveryDistrictsButton = 2131493348;
			
			public const int RestaurantCellPaymentMethodsButton = 2131493349;
			
			public const int RestaurantCellStatusTextView = 2131493346;
			
			public const int RestaurantCellSubtitleTextView = 2131493345;
			
			public const int RestaurantCellTitleTextView = 2131493344;
			
			public const int RestaurantCellWorkingHourTextView = 2131493347;
			
			public const int RestaurantCellWorkingHoursButton = 2131493350;
			
			public const int RestaurantTableCellTableNameTextView = 2131493351;
			
			public const int RestaurantTableScreenMainListView = 2131493352;
			
			public const int SHIFT = 2131492933;
			
			public const int SYM = 2131492934;
			
			public const int SliderHomeCustomerFullNameTextView = 2131493356;
			
			public const int SliderHomeCustomerPointsTextView = 2131493357;
			
			public const int SliderHomeLogoImageView = 2131493354;
			
			public const int SliderHomeMainBottomNavigation = 2131493353;
			
			public const int SliderHomeMainViewPager = 2131493355;
			
			public const int SliderHomeMenuButton = 2131493358;
			
			public const int SliderImageCellMainLinearLayout = 2131493359;
			
			public const int SliderImageCellMainWebImageView = 2131493360;
			
			public const int StateProvinceCellCityNameTextView = 2131493362;
			
			public const int StateProvinceScreenMainListView = 2131493363;
			
			public const int UpdateProfileCountryPhoneCodeTextView = 2131493368;
			
			public const int UpdateProfileEmailEditText = 2131493367;
			
			public const int UpdateProfileFullNameEditText = 2131493366;
			
			public const int UpdateProfileMainLinearLayout = 2131493365;
			
			public const int UpdateProfileMobileEditText = 2131493369;
			
			public const int UpdateProfileUpdateButton = 2131493370;
			
			public const int WorkingHourCellDayOfWeekTextView = 2131493371;
			
			public const int WorkingHourCellWorkingHourTextView = 2131493372;
			
			public const int WorkingHourGroupCellOrderMethodTextView = 2131493373;
			
			public const int WorkingHourScreenWorkingHourExpandableListView = 2131493374;
			
			public const int action0 = 2131493266;
			
			public const int action_bar = 2131493014;
			
			public const int action_bar_activity_content = 2131492870;
			
			public const int action_bar_container = 2131493013;
			
			public const int action_bar_root = 2131493009;
			
			public const int action_bar_spinner = 2131492871;
			
			public const int action_bar_subtitle = 2131492981;
			
			public const int action_bar_title = 2131492980;
			
			public const int action_container = 2131493263;
			
			public const int action_context_bar = 2131493015;
			
			public const int action_divider = 2131493270;
			
			public const int action_image = 2131493264;
			
			public const int action_menu_divider = 2131492872;
			
			public const int action_menu_presenter = 2131492873;
			
			public const int action_mode_bar = 2131493011;
			
			public const int action_mode_bar_stub = 2131493010;
			
			public const int action_mode_close_button = 2131492982;
			
			public const int action_text = 2131493265;
			
			public const int actions = 2131493279;
			
			public const int activity_chooser_view_content = 2131492983;
			
			public const int @add = 2131492923;
			
			public const int adjust_height = 2131492902;
			
			public const int adjust_width = 2131492903;
			
			public const int alertTitle = 2131493002;
			
			public const int all = 2131492960;
			
			public const int always = 2131492935;
			
			public const int @async = 2131492976;
			
			public const int auto = 2131492907;
			
			public const int barrier = 2131492972;
			
			public const int beginning = 2131492926;
			
			public const int blocking = 2131492977;
			
			public const int bottom = 2131492940;
			
			public const int bottom_sheet_gridview = 2131493088;
			
			public const int bottom_sheet_title = 2131492864;
			
			public const int bottom_sheet_title_image = 2131492865;
			
			public const int bs_list_image = 2131492866;
			
			public const int bs_list_title = 2131492867;
			
			public const int bs_main = 2131493087;
			
			public const int bs_more = 2131492868;
			
			public const int buttonPanel = 2131492989;
			
			public const int cancel_action = 2131493267;
			
			public const int center = 2131492947;
			
			public const int center_horizontal = 2131492948;
			
			public const int center_vertical = 2131492949;
			
			public const int chains = 2131492973;
			
			public const int checkbox = 2131493005;
			
			public const int chronometer = 2131493275;
			
			public const int clip_horizontal = 2131492956;
			
			public const int clip_vertical = 2131492957;
			
			public const int collapseActionView = 2131492936;
			
			public const int container = 2131493198;
			
			public const int contentFrame = 2131493375;
			
			public const int contentPanel = 2131492992;
			
			public const int coordinator = 2131493199;
			
			public const int custom = 2131492999;
			
			public const int customPanel = 2131492998;
			
			public const int dark = 2131492908;
			
			public const int decor_content_parent = 2131493012;
			
			public const int default_activity_button = 2131492986;
			
			public const int design_bottom_sheet = 2131493201;
			
			public const int design_menu_item_action_area = 2131493208;
			
			public const int design_menu_item_action_area_stub = 2131493207;
			
			public const int design_menu_item_text = 2131493206;
			
			public const int design_navigation_view = 2131493205;
			
			public const int dimensions = 2131492974;
			
			public const int direct = 2131492975;
			
			public const int disableHome = 2131492912;
			
			public const int edit_query = 2131493016;
			
			public const int end = 2131492927;
			
			public const int end_padder = 2131493281;
			
			public const int enterAlways = 2131492942;
			
			public const int enterAlwaysCollapsed = 2131492943;
			
			public const int exitUntilCollapsed = 2131492944;
			
			public const int expand_activities_button = 2131492984;
			
			public const int expanded_menu = 2131493004;
			
			public const int fill = 2131492958;
			
			public const int fill_horizontal = 2131492959;
			
			public const int fill_vertical = 2131492950;
			
			public const int @fixed = 2131492962;
			
			public const int forever = 2131492978;
			
			public const int ghost_view = 2131492879;
			
			public const int gone = 2131492964;
			
			public const int header = 2131493090;
			
			public const int headerlayout = 2131493089;
			
			public const int home = 2131492874;
			
			public const int homeAsUp = 2131492913;
			
			public const int hybrid = 2131492897;
			
			public const int icon = 2131492988;
			
			public const int icon_group = 2131493280;
			
			public const int icon_only = 2131492904;
			
			public const int ifRoom = 2131492937;
			
			public const int image = 2131492985;
			
			public const int imageView1 = 2131493134;
			
			public const int info = 2131493276;
			
			public const int invisible = 2131492965;
			
			public const int italic = 2131492979;
			
			public const int item_touch_helper_previous_elevation = 2131492869;
			
			public const int largeLabel = 2131493197;
			
			public const int left = 2131492951;
			
			public const int light = 2131492909;
			
			public const int line1 = 2131492892;
			
			public const int line3 = 2131492893;
			
			public const int linearLayout1 = 2131493242;
			
			public const int linearLayout2 = 2131493306;
			
			public const int listMode = 2131492910;
			
			public const int list_item = 2131492987;
			
			public const int masked = 2131493377;
			
			public const int media_actions = 2131493269;
			
			public const int message = 2131493364;
			
			public const int middle = 2131492928;
			
			public const int mini = 2131492961;
			
			public const int multiply = 2131492918;
			
			public const int navigation_header_container = 2131493204;
			
			public const int never = 2131492938;
			
			public const int none = 2131492898;
			
			public const int normal = 2131492899;
			
			public const int notification_background = 2131493278;
			
			public const int notification_main_column = 2131493272;
			
			public const int notification_main_column_container = 2131493271;
			
			public const int packed = 2131492970;
			
			public const int parallax = 2131492954;
			
			public const int parent = 2131492966;
			
			public const int parentPanel = 2131492991;
			
			public const int parent_matrix = 2131492880;
			
			public const int percent = 2131492967;
			
			public const int pin = 2131492955;
			
			public const int progress_circular = 2131492875;
			
			public const int progress_horizontal = 2131492876;
			
			public const int radio = 2131493007;
			
			public const int right = 2131492952;
			
			public const int right_icon = 2131493277;
			
			public const int right_side = 2131493273;
			
			public const int satellite = 2131492900;
			
			public const int save_image_matrix = 2131492881;
			
			public const int save_non_transition_alpha = 2131492882;
			
			public const int save_scale_type = 2131492883;
			
			public const int screen = 2131492919;
			
			public const int scroll = 2131492945;
			
			public const int scrollIndicatorDown = 2131492997;
			
			public const int scrollIndicatorUp = 2131492993;
			
			public const int scrollView = 2131492994;
			
			public const int scrollView1 = 2131493331;
			
			public const int scrollable = 2131492963;
			
			public const int search_badge = 2131493018;
			
			public const int search_bar = 2131493017;
			
			public const int search_button = 2131493019;
			
			public const int search_close_btn = 2131493024;
			
			public const int search_edit_frame = 2131493020;
			
			public const int search_go_btn = 2131493026;
			
			public const int search_mag_icon = 2131493021;
			
			public const int search_plate = 2131493022;
			
			public const int search_src_text = 2131493023;
			
			public const int search_voice_btn = 2131493027;
			
			public const int select_dialog_listview = 2131493028;
			
			public const int shortcut = 2131493006;
			
			public const int showCustom = 2131492914;
			
			public const int showHome = 2131492915;
			
			public const int showTitle = 2131492916;
			
			public const int smallLabel = 2131493196;
			
			public const int snackbar_action = 2131493203;
			
			public const int snackbar_text = 2131493202;
			
			public const int snap = 2131492946;
			
			public const int spacer = 2131492990;
			
			public const int split_action_bar = 2131492877;
			
			public const int spread = 2131492968;
			
			public const int spread_inside = 2131492971;
			
			public const int src_atop = 2131492920;
			
			public const int src_in = 2131492921;
			
			public const int src_over = 2131492922;
			
			public const int standard = 2131492905;
			
			public const int start = 2131492953;
			
			public const int status_bar_latest_event_content = 2131493268;
			
			public const int submenuarrow = 2131493008;
			
			public const int submit_area = 2131493025;
			
			public const int tabMode = 2131492911;
			
			public const int terrain = 2131492901;
			
			public const int text = 2131492894;
			
			public const int text2 = 2131492895;
			
			public const int textSpacerNoButtons = 2131492996;
			
			public const int textSpacerNoTitle = 2131492995;
			
			public const int text_input_password_toggle = 2131493209;
			
			public const int textinput_counter = 2131492889;
			
			public const int textinput_error = 2131492890;
			
			public const int time = 2131493274;
			
			public const int title = 2131492896;
			
			public const int titleDividerNoCustom = 2131493003;
			
			public const int title_template = 2131493001;
			
			public const int top = 2131492941;
			
			public const int topPanel = 2131493000;
			
			public const int touch_outside = 2131493200;
			
			public const int transition_current_scene = 2131492884;
			
			public const int transition_layout_save = 2131492885;
			
			public const int transition_position = 2131492886;
			
			public const int transition_scene_layoutid_cache = 2131492887;
			
			public const int transition_transform = 2131492888;
			
			public const int uniform = 2131492924;
			
			public const int up = 2131492878;
			
			public const int useLogo = 2131492917;
			
			public const int view_offset_helper = 2131492891;
			
			public const int visible = 2131493376;
			
			public const int wide = 2131492906;
			
			public const int withText = 2131492939;
			
			public const int wrap = 2131492969;
			
			public const int wrap_content = 2131492925;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131230725;
			
			public const int abc_config_activityShortDur = 2131230726;
			
			public const int app_bar_elevation_anim_duration = 2131230730;
			
			public const int bottom_sheet_slide_duration = 2131230731;
			
			public const int bs_grid_colum = 2131230720;
			
			public const int bs_initial_grid_row = 2131230721;
			
			public const int bs_initial_list_row = 2131230722;
			
			public const int cancel_button_image_alpha = 2131230727;
			
			public const int config_tooltipAnimTime = 2131230728;
			
			public const int design_snackbar_text_max_lines = 2131230729;
			
			public const int google_play_services_version = 2131230724;
			
			public const int hide_password_duration = 2131230732;
			
			public const int no_limit = 2131230723;
			
			public const int show_password_duration = 2131230733;
			
			public const int status_bar_notification_info_maxnum = 2131230734;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
	}
}
#pragma warning restore 1591
