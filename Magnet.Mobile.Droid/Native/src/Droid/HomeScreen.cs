/*
 * Serves as a title-less start menu with the logo, five navigation buttons and an announcement
 * list. Most buttons pick their target from the number of company restaurants. With exactly one
 * restaurant they go straight to the feature; otherwise they open LocationScreen with a
 * navigateScreen code for that feature. Reservation and account first check the session token and
 * send signed-out users to AccountLandingScreen. OnResume fetches announcements every time and
 * rebuilds the adapter, using a single placeholder row when the list is empty or the request
 * fails.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class HomeScreen : BaseScreen
	{
		private IMessageDialog _messageDialog;
		private ShopService _shopService;
		private CompanyService _companyService;
		private IUserService _userService;
		private AnnouncementAdapter _announcementAdapter;
		private ImageView _logoImageView;
		private Button _menuButton;
		private Button _contactButton;
		private Button _reservationButton;
		private Button _feedbackButton;
		private Button _accountButton;
		private ListView _announcementListView;
		
		public HomeScreen ()
		{
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			_messageDialog	= Container.Resolve<IMessageDialog> ();
			_shopService	= Container.Resolve<ShopService> ();
			_companyService	= Container.Resolve<CompanyService> ();
			_userService	= Container.Resolve<IUserService> ();
			
			// Android requires window features to be requested before SetContentView, or the
			// request throws.
			this.RequestWindowFeature (WindowFeatures.NoTitle);
			SetContentView (Resource.Layout.home_screen);
			
			// InitializeScreen sets the background and InitializeViewControls binds views, so both
			// must follow SetContentView.
			InitializeScreen ();
			InitializeViewControls ();
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			// The company ID comes from CompanyService here, not from SessionService.Company as on
			// AnnouncementScreen.
			_shopService.GetAnnouncementList (_companyService.CompanyID, HandleGetAnnouncementListCompleted);
		}

		public void InitializeScreen()
		{
			Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
		}

		public void InitializeViewControls()
		{	  
			_logoImageView	= FindViewById<ImageView> (this.GetId("HomeLogoImageView"));
			_logoImageView.SetImageResource(this.GetDrawableId("logo"));
				
			_menuButton			= FindViewById<Button>(this.GetId("HomeMenuButton"));
			
			// The label reads Menu when at least one restaurant has ordering enabled and
			// Information otherwise. The click behaviour is the same either way.
			if (SessionService.Company.Restaurants.Where (x => x.IsOrderingEnabled).Count() > 0) {
				_menuButton.Text	= Lang.Get(LangKey.Menu);
			}
			else {
				_menuButton.Text	= Lang.Get(LangKey.Information);
			}
			
			_menuButton.Click +=
				delegate {
					// A single restaurant is stored as LastCartRestaurant and the location picker
					// is skipped. BrowseCategory then decides between the category screen and the
					// product screen.
					if (SessionService.Company.Restaurants.Count == 1) {
						SessionService.LastCartRestaurant = SessionService.Company.Restaurants[0];
                    	if (_companyService.BrowseCategory)
                    	{
						    var intent = new Intent(this, typeof(CategoryScreen));
						    StartActivity(intent);
                    	}
                    	else
                    	{
                        	var intent = new Intent(this, typeof(ProductScreen));
							// With category browsing off, the product screen is opened with
							// category ID 0.
							intent.PutExtra("categoryID", 0);
						    StartActivity(intent);
                    	}
					}
					else {
                    	if (_companyService.BrowseCategory)
                    	{
						    var intent = new Intent(this, typeof(LocationScreen));
						    // The navigateScreen codes used on this screen are 0 for category
						    // browsing, 1 for product browsing, 2 for contact, 3 for reservation
						    // and 4 for feedback.
						    intent.PutExtra("navigateScreen", 0);
						    StartActivity(intent);
                    	}
                    	else
                    	{
						    var intent = new Intent(this, typeof(LocationScreen));
						    intent.PutExtra("navigateScreen", 1);
						    StartActivity(intent);
                    	}
					}
				};
				
			_contactButton		= FindViewById<Button>(this.GetId("HomeContactButton"));
			_contactButton.Text	= Lang.Get(LangKey.Contact);
			_contactButton.Click +=
				delegate {
					if (SessionService.Company.Restaurants.Count == 1) {
						// Contact and feedback also store the single restaurant as
						// LastCartRestaurant before navigating.
						SessionService.LastCartRestaurant	= SessionService.Company.Restaurants[0];
					    var intent							= new Intent(this, typeof(ContactScreen));
					    StartActivity(intent);
					}
					else {
					    var intent = new Intent(this, typeof(LocationScreen));
					    intent.PutExtra("navigateScreen", 2);
					    StartActivity(intent);
					}
				};
			
			_reservationButton		= FindViewById<Button>(this.GetId("HomeReservationButton"));
			_reservationButton.Text	= Lang.Get(LangKey.Reservation);
			
			// The button is only ever made visible here. If no restaurant allows reservations, it
			// keeps whatever visibility the layout gives it.
			if (SessionService.Company.Restaurants.Where (x => x.IsReservationEnabled).Count() > 0) {
				_reservationButton.Visibility = ViewStates.Visible;
			}
			
			_reservationButton.Click +=
				delegate {
			        if (!string.IsNullOrWhiteSpace(_userService.SessionToken)) {
						// For a single restaurant, reservation passes the restaurant ID as an
						// extra and does not set LastCartRestaurant.
						if (SessionService.Company.Restaurants.Count == 1) {
							var intent = new Intent(this, typeof(ReservationScreen));
							intent.PutExtra("restaurantID", SessionService.Company.Restaurants[0].ID);
							StartActivity(intent);
						}
						else {
							var intent = new Intent(this, typeof(LocationScreen));
							intent.PutExtra("navigateScreen", 3);
							StartActivity(intent);
						}
			        }
			        else {
			            var intent = new Intent(this, typeof(AccountLandingScreen));
			            StartActivity(intent);
			        }
				};
				
			_feedbackButton		= FindViewById<Button>(this.GetId("HomeFeedbackButton"));
			_feedbackButton.Text	= Lang.Get(LangKey.Feedback);
			_feedbackButton.Click +=
				delegate {
					if (SessionService.Company.Restaurants.Count == 1) {
						SessionService.LastCartRestaurant = SessionService.Company.Restaurants[0];
					    var intent = new Intent(this, typeof(FeedbackScreen));
					    StartActivity(intent);
					}
					else {
					    var intent = new Intent(this, typeof(LocationScreen));
					    intent.PutExtra("navigateScreen", 4);
					    StartActivity(intent);
					}
				};
			
			_accountButton		= FindViewById<Button>(this.GetId("HomeAccountButton"));
			_accountButton.Text	= Lang.Get(LangKey.Account);
			_accountButton.Click +=
				delegate {
			        // A blank token sends the user to account landing; otherwise the account
			        // summary opens.
			        if (!string.IsNullOrWhiteSpace(_userService.SessionToken)) {
			            var intent = new Intent(this, typeof(AccountSummaryScreen));
			            StartActivity(intent);
			        }
			        else {
			            var intent = new Intent(this, typeof(AccountLandingScreen));
			            StartActivity(intent);
			        }
				};

			_announcementListView = FindViewById<ListView>(this.GetId("HomeAnnouncementListView"));
			_announcementListView.ItemClick +=
				delegate (object sender, AdapterView.ItemClickEventArgs e) 
				{  
					// Taps can arrive before the first announcement response has created an
					// adapter, hence the null check.
					if (_announcementAdapter != null) {
						_announcementAdapter.RowButtonClick(e.Position);
					}
				};
		}

		private void HandleGetAnnouncementListCompleted(RestResponse<AnnouncementListResponse> response)
		{
			RunOnUiThread(() =>
			{
				if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
				{
					// Announcements.Count is read without a null check, so a successful response
					// must include the list.
					if (response.Data.Announcements.Count > 0){
						_announcementAdapter				= new AnnouncementAdapter(this, response.Data.Announcements);
						_announcementAdapter.TableRowSelected += HandleTableRowSelected;
						_announcementListView.Adapter = _announcementAdapter;
					}
					else {
						// An empty result shows one placeholder announcement with ID 0, titled
						// with the localized no-announcement text. Tapping it opens the same
						// dialog as a real announcement.
						_announcementAdapter				= new AnnouncementAdapter(this, new System.Collections.Generic.List<AnnouncementDTO> { new AnnouncementDTO { ID = 0, Title = Lang.Get(LangKey.NoAnnouncement) } });
						_announcementAdapter.TableRowSelected += HandleTableRowSelected;
						_announcementListView.Adapter = _announcementAdapter;
					}
				}
				else
				{
					// A failed request is not reported to the user; it shows the same placeholder
					// row as an empty list.
					_announcementAdapter				= new AnnouncementAdapter(this, new System.Collections.Generic.List<AnnouncementDTO> { new AnnouncementDTO { ID = 0, Title = Lang.Get(LangKey.NoAnnouncement) } });
					_announcementAdapter.TableRowSelected += HandleTableRowSelected;
					_announcementListView.Adapter = _announcementAdapter;
				}
				// Every branch above assigns _announcementAdapter, so it is non-null at this
				// point.
				_announcementAdapter.NotifyDataSetChanged();
			});
		}

		private void HandleTableRowSelected(object sender, int rowIndex, object data)
		{
			var announcement	= (AnnouncementDTO)data;
			
			// The dialog shows only the announcement's title as its message.
			_messageDialog.Show(this, Lang.Get(LangKey.TheAnnouncement), announcement.Title, Lang.Get(LangKey.Close));
		}
	}
}
