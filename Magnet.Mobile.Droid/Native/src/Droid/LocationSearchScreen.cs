/*
 * Searches restaurants by text and opens the screen matching where the search was launched from.
 * The search text and target screen come from the saved bundle when the activity is recreated, and
 * from the launching intent otherwise. A non-empty text starts a search at once. Later searches
 * start from the keyboard's search action, and only while no search is pending. Each successful
 * response replaces the list adapter. A picked row is stored in SessionService.LastCartRestaurant
 * and then starts the next activity chosen by _navigateScreen.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views.InputMethods;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class LocationSearchScreen : BaseScreen
	{
		#region Declarations

		/// <summary>
		/// Chooses which screen a picked restaurant opens; saved and restored as an int.
		/// </summary>
		private NavigateScreen _navigateScreen;

		private IUserService _userService;
		private ShopService _shopService;
		private CompanyService _companyService;

		private List<RestaurantDTO> _restaurantList;
		private LocationSearchAdapter _locationSearchAdapter;

		private EditText _searchEditText;
		private ListView _mainListView;
		/// <summary>
		/// Text of the current search; also shown in the title and put back into the edit box.
		/// </summary>
		private string _searchText;
		/// <summary>
		/// Set by LoadList and cleared in the response callback; while set, the search key is
		/// ignored.
		/// </summary>
		private bool _waitingForResponse;

		#endregion

		#region Protected Properties

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_userService = Container.Resolve<IUserService>();
			_shopService = Container.Resolve<ShopService>();
			_companyService = Container.Resolve<CompanyService>();

			// A non-null bundle means the activity is being recreated, so the saved values take
			// precedence over the launching intent.
			if (bundle != null)
			{
				_searchText = bundle.GetString("searchText");
				_navigateScreen = (NavigateScreen)bundle.GetInt("navigateScreen");
			}
			else
			{
				_searchText = Intent.GetStringExtra("searchText");
				// An intent without navigateScreen yields 0, cast to NavigateScreen as it stands.
				_navigateScreen = (NavigateScreen)Intent.GetIntExtra("navigateScreen", 0);
			}

			Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
			SetContentView(Resource.Layout.location_search_screen);

			// Runs after SetContentView, because InitializeViewControls finds its views in the
			// loaded layout.
			ViewDidLoad();

			// Runs after ViewDidLoad, because the response handler sets the adapter on
			// _mainListView.
			if (!string.IsNullOrEmpty(_searchText))
			{
				LoadList();
			}
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutString("searchText", _searchText);
			outState.PutInt("navigateScreen", (int)_navigateScreen);
		}

		#endregion

		#region Public Methods

		public void ViewDidLoad()
		{
			// For a search text of "pizza" the title reads "Ara: pizza".
			Title = string.Format("Ara: {0}", _searchText);
			InitializeViewControls();
		}

		private void InitializeViewControls()
		{
			_searchEditText = FindViewById<EditText>(Resource.Id.LocationSearchScreenSearchEditText);
			_searchEditText.CompoundDrawablePadding = DimensionHelper.DpToPixel(10);

			_searchEditText.Text = _searchText;

			_searchEditText.EditorAction += (sender, e) =>
			{
				// Search only fires for the search action with at least 3 characters and no
				// request pending; "ab" does nothing.
				if (e.ActionId == ImeAction.Search && _searchEditText.Text.Length >= 3 && !_waitingForResponse)
				{
					// Copied only when the search runs, so a shorter text still being typed does
					// not replace the saved search.
					_searchText = _searchEditText.Text;
					
					InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
					inputMethodManager.HideSoftInputFromWindow(_searchEditText.WindowToken, HideSoftInputFlags.None);

					LoadList();
				}
			};

			_mainListView = FindViewById<ListView>(Resource.Id.LocationSearchScreenLocationListView);
			_mainListView.ItemClick += HandleItemClick;
		}

		private void LoadList()
		{
			_waitingForResponse = true;

			// The result comes back through HandleRestaurantSearchCompleted, which moves its work
			// onto the UI thread.
			_shopService.RestaurantSearch(_companyService.CompanyID, _searchText, null, HandleRestaurantSearchCompleted);
		}

		private void HandleRestaurantSearchCompleted(RestResponse<BaseResponse<List<RestaurantDTO>>> response)
		{
			RunOnUiThread(() =>
			{
				// Cleared whatever the outcome, so a failed search can be retried from the
				// keyboard.
				_waitingForResponse = false;

				// On a transport failure, null data or a non-zero error code, the list keeps
				// whatever adapter it had before.
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					_restaurantList = response.Data.Data;
					// Each successful response gets a new adapter, and the row handler is attached
					// to that adapter.
					_locationSearchAdapter = new LocationSearchAdapter(this, _restaurantList);
					_locationSearchAdapter.TableRowSelected += HandleTableRowSelected;
					_mainListView.Adapter = _locationSearchAdapter;
				}
			});
		}

		private void HandleItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			// Before the first successful response there is no adapter, so taps are ignored.
			if(_locationSearchAdapter != null)
			{
				_locationSearchAdapter.RowButtonClick(e.Position);
			}
		}

		private void HandleTableRowSelected(object sender, int rowIndex, object data)
		{
			// The data is the RestaurantDTO that the adapter passed for the tapped row.
			RestaurantDTO selectedRestaurant = (RestaurantDTO)data;

			switch (_navigateScreen)
			{
				case NavigateScreen.Order:
					// Picking a different restaurant from the cart's one drops the cart token so
					// the old cart is not reused; the cart icons count none.
					if(SessionService.LastCartRestaurant != null && SessionService.LastCartRestaurant.ID != selectedRestaurant.ID)
					{
						_userService.CartToken = null;
						Container.Resolve<CartService>().UpdateCartText(null);
					}

					SessionService.LastCartRestaurant = selectedRestaurant;

					// With exactly one order method and that method Delivery or Pickup, there is
					// nothing to choose, so it is recorded and the menu opens directly; every
					// other case goes to OrderMethodScreen.
					if(SessionService.LastCartRestaurant.OrderMethods.Count == 1)
					{
						if(SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.Delivery || SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.Pickup)
						{
							SessionService.LastOrderMethod = SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod;

							Intent menuIntent = new Intent(this, typeof(CategoryScreen));
							StartActivity(menuIntent);

							// Returns so the fall-through to OrderMethodScreen below does not also
							// start.
							return;
						}
					}

					Intent orderMethodIntent = new Intent(this, typeof(OrderMethodScreen));
					StartActivity(orderMethodIntent);
					break;
				case NavigateScreen.Contact:
					SessionService.LastCartRestaurant = selectedRestaurant;

					Intent contactIntent = new Intent(this, typeof(ContactScreen));
					StartActivity(contactIntent);
					break;
				case NavigateScreen.Reservation:
					SessionService.LastCartRestaurant = selectedRestaurant;

					Intent reservationIntent = new Intent(this, typeof(ReservationScreen));
					StartActivity(reservationIntent);
					break;
				case NavigateScreen.Feedback:
					SessionService.LastCartRestaurant = selectedRestaurant;

					Intent feedbackIntent = new Intent(this, typeof(FeedbackScreen));
					StartActivity(feedbackIntent);
					break;
				// Any other target leaves the screen where it is.
				default:
					break;
			}
		}

		#endregion
	}
}
