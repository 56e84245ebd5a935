/*
 * Shows the More menu and routes each chosen row to the next screen. OnCreate resolves the user
 * service, sets the layout and then builds the list. A list tap goes to the adapter's
 * RowButtonClick, which raises TableRowSelected, and HandleTableRowSelected picks the destination
 * by row index.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;

using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class MoreScreen : BaseScreen
    {
		private MoreAdapter _moreAdapter;

		private IUserService _userService;

        private ListView _moreListView;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            _userService = Container.Resolve<IUserService>();

            this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));

            SetContentView(Resource.Layout.more_screen);
            // Has to run after SetContentView, since the list view lookup needs the inflated
            // layout.
            ViewDidLoad();
		}

		public void ViewDidLoad()
        {
			this.Title = Lang.Get(LangKey.MORE);
			InitializeViewControls();
			LoadList();
        }
        
		private void InitializeViewControls()
        {
			_moreListView = FindViewById<ListView>(Resource.Id.MoreScreenMainListView);
		}

		private void LoadList()
		{
			_moreAdapter = new MoreAdapter(this);
			_moreAdapter.TableRowSelected += this.HandleTableRowSelected;
			_moreListView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => {
				_moreAdapter.RowButtonClick(e.Position);
			};

			_moreListView.Adapter = _moreAdapter;
		}

		private void HandleTableRowSelected(object sender, int rowIndex, object data)
		{
			switch (rowIndex)
			{
				case 0:
					// A non-blank session token leads to the account summary; a null, empty or
					// whitespace token opens the account landing screen instead.
					if (!string.IsNullOrWhiteSpace(this._userService.SessionToken))
					{
						var accountSummary = new Intent(this, typeof(AccountSummaryScreen));
						this.StartActivity(accountSummary);
					}
					else
					{
						var accountLanding = new Intent(this, typeof(AccountLandingScreen));
						this.StartActivity(accountLanding);
					}
					break;

				case 1:
					// With exactly one restaurant, it is stored as LastCartRestaurant and feedback
					// opens directly; with any other count the location screen opens with
					// navigateScreen set to 3.
					if(SessionService.Company.Restaurants.Count == 1)
					{
						SessionService.LastCartRestaurant = SessionService.Company.Restaurants[0];
						var feedback = new Intent(this, typeof(FeedbackScreen));
						this.StartActivity(feedback);
					}
					else
					{
						var locationScreen = new Intent(this, typeof(LocationScreen));
						locationScreen.PutExtra("navigateScreen", 3);
						this.StartActivity(locationScreen);
					}
					break;
			}
		}
    }
}
