/*
 * Shows the app's home screen: the company logo, an optional promotion slider, a greeting with
 * reward points, a themed order or menu button and a bottom navigation bar. All of it is built
 * once in InitializeViewControls from SessionService.Company (slider, theme, restaurants) and from
 * IUserService (profile, session token). The auto-slide timer is created there and started
 * straight away. OnResume restarts it, OnPause stops it, and OnDestroy detaches and disposes it.
 * Navigation goes straight to a screen when the company has one restaurant. Otherwise it opens
 * LocationScreen with a NavigateScreen value under the "navigateScreen" key, the same key and int
 * cast that LocationSearchScreen reads.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using System.Linq;
using System.Timers;

namespace Magnet.Mobile.Droid
{
	/// <summary>
	/// View fields are assigned only in InitializeViewControls. _mainViewPager stays null when the
	/// company has no promotion slider, and the timer is only ever created in that same branch.
	/// </summary>
	[Activity]
	public class SliderHomeScreen : BaseScreen
	{
		#region Declarations

		IMessageDialog _messageDialog;

		private ShopService _shopService;
		private CompanyService _companyService;
		private IUserService _userService;

		private ImageView _logoImageView;
		private ViewPager _mainViewPager;
		private TextView _customerFullNameTextView;
		private TextView _customerPointsTextView;
		private Button _menuButton;

		private BottomNavigationView _mainBottomNavigationView;

		/// <summary>
		/// Stays null when there is no slider, when AutoStart is off, or when there are fewer than
		/// two images; every lifecycle method checks it for null before use.
		/// </summary>
		private Timer _autoSlideTimer;

		#endregion

		#region Protected Properties

		/// <summary>
		/// The title feature must be requested before SetContentView.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Services come from the container after base.OnCreate and before any view setup that
			// uses _userService.
			_messageDialog = Container.Resolve<IMessageDialog>();
			_shopService = Container.Resolve<ShopService>();
			_companyService = Container.Resolve<CompanyService>();
			_userService = Container.Resolve<IUserService>();

			// Initialise.
			RequestWindowFeature(WindowFeatures.NoTitle);

			// The layout is found by resource name at run time, so a layout named
			// slider_home_screen must exist.
			SetContentView(ViewExtension.GetLayout(this, "slider_home_screen"));

			// Both calls need the content view set first, because InitializeViewControls looks up
			// views with FindViewById.
			InitializeScreen();
			InitializeViewControls();
		}

		/// <summary>
		/// Refreshes the greeting and points each time the screen returns, after login or a points
		/// change.
		/// </summary>
		protected override void OnResume()
		{
			// The first resume repeats the call already made in InitializeViewControls, which does
			// no harm because the method only sets text and visibility.
			UpdateCustomerInfo();

			if (_autoSlideTimer != null)
			{
				// On the first resume the timer is already running; calling Start again on a
				// System.Timers.Timer just leaves it enabled.
				_autoSlideTimer.Start();
			}

			base.OnResume();
		}

		protected override void OnPause()
		{
			if (_autoSlideTimer != null)
			{
				// Stopped so the pager does not advance while the screen is hidden.
				_autoSlideTimer.Stop();
			}

			base.OnPause();
		}

		protected override void OnDestroy()
		{
			if (_autoSlideTimer != null)
			{
				_autoSlideTimer.Stop();
				// The handler is removed before Dispose so an object about to be collected keeps
				// no reference to this activity; nulling the field makes the later null checks
				// skip it.
				_autoSlideTimer.Elapsed -= OnAutoSlideTimerEvent;
				_autoSlideTimer.Dispose();
				_autoSlideTimer = null;
			}

			base.OnDestroy();
		}

		#endregion

		#region Public Methods

		public void InitializeScreen()
		{
			Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
		}

		public void InitializeViewControls()
		{
			_logoImageView = FindViewById<ImageView>(Resource.Id.SliderHomeLogoImageView);
			// The logo drawable is also looked up by name, so a drawable named logo must exist.
			_logoImageView.SetImageResource(ViewExtension.GetDrawableId(this, "logo"));

			// SLIDER
			if (SessionService.Company.PromotionSlider != null)
			{
				// Scales the slider to the screen width less 20dp margins, with images assumed 600
				// wide; e.g. 1080px width, 60px margins, ImageHeight 300: 1020 / 2 = 510px tall.
				// ImageHeight of 0 makes the divide throw.
				int imageHeight = Convert.ToInt32(((float)DimensionHelper.GetDeviceWidthPixel() - DimensionHelper.DpToPixel(20f)) / (float)decimal.Divide(600, SessionService.Company.PromotionSlider.ImageHeight));

				_mainViewPager = FindViewById<ViewPager>(Resource.Id.SliderHomeMainViewPager);
				// The pager gets the exact computed height, and 10dp margins on each side, which
				// match the 20dp subtracted in the height formula.
				LinearLayout.LayoutParams mainViewPagerParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, imageHeight);
				mainViewPagerParams.LeftMargin = DimensionHelper.DpToPixel(10);
				mainViewPagerParams.RightMargin = DimensionHelper.DpToPixel(10);
				_mainViewPager.LayoutParameters = mainViewPagerParams;
				// The adapter gets the same height so its pages fill the pager.
				_mainViewPager.Adapter = new SliderPagerAdapter(this, SessionService.Company.PromotionSlider, imageHeight);

				// Auto-slide only with two or more images; the null check keeps a second timer
				// from being created.
				if (SessionService.Company.PromotionSlider.AutoStart && SessionService.Company.PromotionSlider.Images.Count > 1 && _autoSlideTimer == null)
				{
					// System.Timers fires on a pool thread, so the handler marshals to the UI
					// thread.
					_autoSlideTimer = new Timer();
					// AutoDelay is used as milliseconds; the Interval setter throws for zero or
					// negative values.
					_autoSlideTimer.Interval = SessionService.Company.PromotionSlider.AutoDelay;
					_autoSlideTimer.Elapsed += OnAutoSlideTimerEvent;
					_autoSlideTimer.Start();
				}
			}

			_customerFullNameTextView = FindViewById<TextView>(Resource.Id.SliderHomeCustomerFullNameTextView);
			_customerPointsTextView = FindViewById<TextView>(Resource.Id.SliderHomeCustomerPointsTextView);

			// Must run after both labels are found, since UpdateCustomerInfo writes to them.
			UpdateCustomerInfo();
			
			// MENU BUTTON
			_menuButton = FindViewById<Button>(Resource.Id.SliderHomeMenuButton);

			GradientDrawable menuButtonBackground = new GradientDrawable();
			menuButtonBackground.SetShape(ShapeType.Rectangle);
			// GradientDrawable takes its corner radius in pixels, so the rounding looks smaller on
			// dense screens.
			menuButtonBackground.SetCornerRadius(5);
			menuButtonBackground.SetColor(ColorHelper.ConvertToColor(SessionService.Company.Theme.PrimaryBackgroundColor));

			// Background setter needs API 16; older versions use the deprecated method.
			if((int)Build.VERSION.SdkInt < 16)
			{
				_menuButton.SetBackgroundDrawable(menuButtonBackground);
			}
			else
			{
				_menuButton.Background = menuButtonBackground;
			}

			_menuButton.SetTextColor(ColorHelper.ConvertToColor(SessionService.Company.Theme.PrimaryTextColor));

			// The label says order now if any restaurant takes orders, otherwise menu.
			if(SessionService.Company.Restaurants.Where(x => x.IsOrderingEnabled == true).Count() > 0)
			{
				// The localized label is upper-cased on the device for display.
				_menuButton.Text = Lang.Get(LangKey.ORDER_NOW).ToUpper();
			}
			else
			{
				_menuButton.Text = Lang.Get(LangKey.MENU).ToUpper();
			}

			_menuButton.Click += (sender, e) =>
				{
					// With one restaurant it is chosen directly; otherwise the user picks one,
					// told the target is ordering.
					if(SessionService.Company.Restaurants.Count == 1)
					{
						// The only restaurant becomes the session's cart restaurant before either
						// screen opens.
						SessionService.LastCartRestaurant = SessionService.Company.Restaurants[0];

						if(SessionService.LastCartRestaurant.OrderMethods.Count == 1)
						{
							// Same skip as in the search screen: one delivery or pickup method
							// goes straight to categories.
							if(SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.Delivery || SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.Pickup)
							{
								SessionService.LastOrderMethod = SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod;

								Intent menuIntent = new Intent(this, typeof(CategoryScreen));
								StartActivity(menuIntent);

								return;
							}
						}

						// Reached when the restaurant has zero or several order methods, or one
						// that is neither delivery nor pickup.
						Intent orderMethodIntent = new Intent(this, typeof(OrderMethodScreen));
						StartActivity(orderMethodIntent);
					}
					else
					{
						Intent searchIntent = new Intent(this, typeof(LocationScreen));
						// The enum is passed as an int, since intent extras cannot carry it
						// directly.
						searchIntent.PutExtra("navigateScreen", (int)NavigateScreen.Order);
						StartActivity(searchIntent);
					}
				};

			// BOTTOM NAVIGATION
			_mainBottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.SliderHomeMainBottomNavigation);
			_mainBottomNavigationView.NavigationItemSelected += BottomNavigation_NavigationItemSelected;

			Drawable contactIcon;

			// The theme-aware drawable lookup exists from API 21 on.
			if ((int)Build.VERSION.SdkInt >= 21)
			{
				// The theme comes from the application context, not from this activity.
				contactIcon = Resources.GetDrawable(Resource.Drawable.contact_us_icon, Application.Context.Theme);
			}
			else
			{
				contactIcon = Resources.GetDrawable(Resource.Drawable.contact_us_icon);
			}

			// SrcAtop keeps the icon's shape and alpha but paints it in the header text color.
			contactIcon.SetColorFilter(ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor), PorterDuff.Mode.SrcAtop);
			// Menu item ids 0 to 3 are matched in BottomNavigation_NavigationItemSelected; keep
			// them in step.
			_mainBottomNavigationView.Menu.Add(0, 0, 0, Lang.Get(LangKey.CONTACT_US)).SetIcon(contactIcon);

			// Reservation item is added only if some restaurant allows reservations.
			if (SessionService.Company.Restaurants.Where(x => x.IsReservationEnabled == true).Count() > 0)
			{
				Drawable reservationIcon;

				if ((int)Build.VERSION.SdkInt >= 21)
				{
					reservationIcon = Resources.GetDrawable(Resource.Drawable.reservation_icon, Application.Context.Theme);
				}
				else
				{
					reservationIcon = Resources.GetDrawable(Resource.Drawable.reservation_icon);
				}

				reservationIcon.SetColorFilter(ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor), PorterDuff.Mode.SrcAtop);
				// Item ids stay fixed even when optional items are skipped. For example, with no
				// reservations the menu holds ids 0, 2 and 3, and the handler still routes each
				// one correctly.
				_mainBottomNavigationView.Menu.Add(0, 1, 1, Lang.Get(LangKey.RESERVATION)).SetIcon(reservationIcon);
			}

			if (SessionService.Company.IsLoyaltyEnabled)
			{
				Drawable loyaltyIcon;

				if ((int)Build.VERSION.SdkInt >= 21)
				{
					loyaltyIcon = Resources.GetDrawable(Resource.Drawable.qrcode_icon, Application.Context.Theme);
				}
				else
				{
					loyaltyIcon = Resources.GetDrawable(Resource.Drawable.qrcode_icon);
				}

				loyaltyIcon.SetColorFilter(ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor), PorterDuff.Mode.SrcAtop);
				_mainBottomNavigationView.Menu.Add(0, 2, 2, Lang.Get(LangKey.QR_CODE)).SetIcon(loyaltyIcon);
			}

			Drawable moreIcon;

			if ((int)Build.VERSION.SdkInt >= 21)
			{
				moreIcon = Resources.GetDrawable(Resource.Drawable.more_icon, Application.Context.Theme);
			}
			else
			{
				moreIcon = Resources.GetDrawable(Resource.Drawable.more_icon);
			}

			moreIcon.SetColorFilter(ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor), PorterDuff.Mode.SrcAtop);
			// The More item is always added, so the bar has two to four items.
			_mainBottomNavigationView.Menu.Add(0, 3, 3, Lang.Get(LangKey.MORE)).SetIcon(moreIcon);

			_mainBottomNavigationView.SetBackgroundColor(ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderBackgroundColor));
			// Every state gets the same header text color, so the selected item does not change
			// color.
			ColorStateList textColors = new ColorStateList
			(new int[][]
				{
					new int[]{ Android.Resource.Attribute.StateEnabled },
					new int[]{ Android.Resource.Attribute.StateEnabled },
					new int[]{ Android.Resource.Attribute.StateChecked },
					new int[]{ Android.Resource.Attribute.StatePressed}
				},
				new int[]
				{
					ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor).ToArgb(),
					ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor).ToArgb(),
					ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor).ToArgb(),
					ColorHelper.ConvertToColor(SessionService.Company.Theme.HeaderTextColor).ToArgb()
				}
			);

			// Only the text colors are set through this list; the icons keep the color filters
			// applied above.
			_mainBottomNavigationView.ItemTextColor = textColors;
		}

		/// <summary>
		/// Switches on the item ids given to Menu.Add in InitializeViewControls.
		/// </summary>
		private void BottomNavigation_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
		{
			switch (e.Item.ItemId)
			{
				case 0:
					// Contact needs no login; a single restaurant is stored in the session and
					// opened directly.
					if(SessionService.Company.Restaurants.Count == 1)
					{
						SessionService.LastCartRestaurant = SessionService.Company.Restaurants[0];

						Intent contactIntent = new Intent(this, typeof(ContactScreen));
						StartActivity(contactIntent);
					}
					else
					{
						Intent searchIntent = new Intent(this, typeof(LocationScreen));
						searchIntent.PutExtra("navigateScreen", (int)NavigateScreen.Contact);
						StartActivity(searchIntent);
					}
					break;
				case 1:
					// Reservation and QR code need a session token; without one the user is sent
					// to the account screen.
					if(!string.IsNullOrWhiteSpace(_userService.SessionToken))
					{
						// Unlike the contact case, the session restaurant is not set here.
						if(SessionService.Company.Restaurants.Count == 1)
						{
							Intent reservationIntent = new Intent(this, typeof(ReservationScreen));
							// Single restaurant goes straight to reservations with its id.
							reservationIntent.PutExtra("restaurantID", SessionService.Company.Restaurants[0].ID);
							StartActivity(reservationIntent);
						}
						else
						{
							Intent searchIntent = new Intent(this, typeof(LocationScreen));
							searchIntent.PutExtra("navigateScreen", (int)NavigateScreen.Reservation);
							StartActivity(searchIntent);
						}
					}
					else
					{
						Intent intent = new Intent(this, typeof(AccountLandingScreen));
						StartActivity(intent);
					}

					break;
				case 2:
					// The QR code screen uses the same session-token check as reservations.
					if(!string.IsNullOrWhiteSpace(_userService.SessionToken))
					{
						Intent loyaltyIntent = new Intent(this, typeof(GenerateCodesScreen));
						StartActivity(loyaltyIntent);
					}
					else
					{
						Intent intent = new Intent(this, typeof(AccountLandingScreen));
						StartActivity(intent);
					}
					break;
				case 3:
					// More opens without a login check.
					Intent moreIntent = new Intent(this, typeof(MoreScreen));
					StartActivity(moreIntent);
					break;
				default: break;
			}
		}

		/// <summary>
		/// Called both at setup and on every resume, so a profile loaded or changed on another
		/// screen shows up on return.
		/// </summary>
		private void UpdateCustomerInfo()
		{
			// Without a profile both labels are hidden rather than left blank.
			if(_userService.Profile != null)
			{
				// The localized format strings are expected to take the name, or the points, as
				// placeholder {0}.
				_customerFullNameTextView.Text = string.Format(Lang.Get(LangKey.WELCOME_CUSTOMER_FORMAT), _userService.Profile.FullName);
				_customerPointsTextView.Text = string.Format(Lang.Get(LangKey.CUSTOMER_REWARD_POINTS_FORMAT), _userService.Profile.Points);

				_customerFullNameTextView.Visibility = ViewStates.Visible;
				_customerPointsTextView.Visibility = ViewStates.Visible;
			}
			else
			{
				_customerFullNameTextView.Visibility = ViewStates.Gone;
				_customerPointsTextView.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, so all pager access is deferred to the UI thread.
		/// </summary>
		private void OnAutoSlideTimerEvent(object sender, ElapsedEventArgs e)
		{
			RunOnUiThread(() =>
			{
				// Wraps to the first image after the last one.
				if (_mainViewPager.CurrentItem != SessionService.Company.PromotionSlider.Images.Count - 1)
				{
					// The image count is read from the session on each tick. For example, with 3
					// images, page 1 moves to 2 and page 2 wraps back to 0.
					_mainViewPager.SetCurrentItem(_mainViewPager.CurrentItem + 1, true);
				}
				else
				{
					_mainViewPager.SetCurrentItem(0, true);
				}
			});
		}

		#endregion
	}
}
