/*
 * Shows the delivery areas for the restaurant of the last cart. The list is loaded once: OnCreate
 * calls ViewDidLoad, which finds the list view and starts the request. The callback then runs on
 * the UI thread, hides the waiting dialog, and either binds a new adapter or shows the service
 * error.
 */
namespace Magnet.Mobile.Droid
{
    using System.Collections.Generic;
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using Magnet.Mobile.DTO;
    using Magnet.Mobile.Services;

    [Activity]
    public class UsDeliveryAreaScreen : BaseScreen
    {
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private UsDeliveryAreaAdapter _deliveryAreaAdapter;
        private List<UsDeliveryAreaDTO> _deliveryAreaList;

        private ListView _deliveryAreaListView;

        public UsDeliveryAreaScreen()
        {

        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _shopService = Container.Resolve<ShopService>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.us_delivery_area_screen);
            ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            // Unlike the address screen, this one loads only from ViewDidLoad, so the list is not
            // refreshed on resume.
            Title = Lang.Get(LangKey.UsDeliveryAreaScreen);

            InitializeViewControls();
            LoadList();
        }

        private void InitializeViewControls()
        {
            _deliveryAreaListView = FindViewById<ListView>(this.GetId("UsDeliveryAreaScreenDeliveryAreaListView"));
        }

        private void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PleaseWait));
            // Requires SessionService.LastCartRestaurant to be set. No session token is sent with
            // this request.
            _shopService.GetUsDeliveryAreaList(SessionService.LastCartRestaurant.ID, HandleGetUsDeliveryAreaListCompleted);
        }

        private void HandleGetUsDeliveryAreaListCompleted(RestResponse<UsDeliveryAreaListResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // Looks up the same list view again before binding, so _deliveryAreaListView
                    // is assigned when the adapter is set.
                    InitializeViewControls();
                    // The response's list is used as it is, not copied.
                    _deliveryAreaList = response.Data.DeliveryAreas;

                    _deliveryAreaAdapter = new UsDeliveryAreaAdapter(this, _deliveryAreaList);
                    _deliveryAreaListView.Adapter = _deliveryAreaAdapter;
                }
                else
                {
                    // Runs when the status is not Success, when Data is null, or when ErrorCode is
                    // not 0. The list view is then left without an adapter.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}
