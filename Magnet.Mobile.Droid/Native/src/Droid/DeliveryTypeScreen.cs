/*
 * Lets the user choose delivery or pickup for the restaurant in SessionService.LastCartRestaurant,
 * then routes to the next checkout step. The adapter is built from that restaurant's
 * DeliveryTypes, each cast to the DeliveryType enum. A list tap goes to the adapter, which raises
 * TableRowSelected with the chosen value. A user with no session token is sent to the account
 * landing screen. Otherwise delivery opens the address screen for the company's country, and
 * pickup opens checkout directly.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class DeliveryTypeScreen : BaseScreen
	{
        private	IUserService		_userService;
		private	ListView			_deliveryTypeListView;
        private DeliveryTypeAdapter _deliveryTypeAdapter;

        public DeliveryTypeScreen()
		{
		}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _userService										= Container.Resolve<IUserService>();
            
            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.delivery_type_screen);
			
			ViewDidLoad ();
        }
        
        public void ViewDidLoad()
        {
            Title												= Lang.Get(LangKey.DeliveryType);

            InitializeViewControls();
        }
        
        private void InitializeViewControls()
        {
            // LastCartRestaurant must already be set when this screen opens. The list keeps the
            // order of the restaurant's stored delivery types.
            _deliveryTypeAdapter								= new DeliveryTypeAdapter(this, SessionService.LastCartRestaurant.DeliveryTypes.Select(x => (DeliveryType)x).ToList());
            _deliveryTypeAdapter.TableRowSelected				+= HandleTableRowSelected;
			
			_deliveryTypeListView								= FindViewById<ListView>(this.GetId("DeliveryTypeScreenDeliveryTypeListView"));
            _deliveryTypeListView.ItemClick +=
                delegate (object sender, AdapterView.ItemClickEventArgs e)
                {
                    _deliveryTypeAdapter.RowButtonClick(e.Position);
                };
			_deliveryTypeListView.Adapter						= _deliveryTypeAdapter;
        }

		private void HandleTableRowSelected(object sender, int rowIndex, object data)
        {
			// A null, empty or whitespace token counts as signed out.
			if (!string.IsNullOrWhiteSpace(_userService.SessionToken))
			{
                var deliveryType									= (DeliveryType)data;

                if (deliveryType == DeliveryType.Delivery)
				{
                    // The address screen is chosen by the company's country ID. A country with no
                    // case here starts no activity, so the tap does nothing.
                    switch ((CountryCode)SessionService.Company.Country.ID)
                    {
                        case CountryCode.Turkey:
                            var intent                              = new Intent(this, typeof (TrAddressScreen));
                            // Each of the three address screens receives the same
                            // selectForCheckOut extra, set to true.
                            intent.PutExtra("selectForCheckOut", true);
                            StartActivity(intent);
                            break;
                        case CountryCode.UnitedKingdom:
                            var intent1                              = new Intent(this, typeof (GbAddressScreen));
                            intent1.PutExtra("selectForCheckOut", true);
                            StartActivity(intent1);
                            break;
                        case CountryCode.UnitedStates:
                            var intent2                              = new Intent(this, typeof (UsAddressScreen));
                            intent2.PutExtra("selectForCheckOut", true);
                            StartActivity(intent2);
                            break;
                    }
				}
                else if (deliveryType == DeliveryType.Pickup)
				{
				    var intent                              = new Intent(this, typeof (CheckoutScreen));
                    // Pickup carries the delivery type as an int and an address ID of 0, since no
                    // address is chosen on this path.
                    intent.PutExtra("deliveryType", (int)deliveryType);
                    intent.PutExtra("addressID", 0);
                    StartActivity(intent);
				}
			}
			else
			{
				var intent											= new Intent(this, typeof (AccountLandingScreen));
				StartActivity(intent);
			}
        }
	}
}
