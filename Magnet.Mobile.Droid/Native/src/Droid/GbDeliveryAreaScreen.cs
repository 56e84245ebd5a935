/*
 * Shows a read-only list of delivery areas for the restaurant of the last cart. OnCreate resolves
 * the services, looks up the list view and starts one fetch. When the reply arrives, the UI thread
 * either binds the returned areas through GbDeliveryAreaAdapter or lets ShopService show the
 * error. The list is loaded once per creation of the activity, not again on resume.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class GbDeliveryAreaScreen : BaseScreen
    {
        #region Fields

        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private GbDeliveryAreaAdapter _deliveryAreaAdapter;
        private List<GbDeliveryAreaDTO> _deliveryAreaList;
        private ListView _deliveryAreaListView;

        #endregion

        #region Lifecycle Methods

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _shopService = Container.Resolve<ShopService>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.gb_delivery_area_screen);
            ViewDidLoad();
        }

        #endregion

        #region View Methods

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.gbDeliveryAreaTitle);
            InitializeViewControls();
            LoadList();
        }

        private void InitializeViewControls()
        {
            _deliveryAreaListView = FindViewById<ListView>(this.GetId("GbDeliveryAreaScreenDeliveryAreaListView"));
        }

        private void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.MessagePleaseWait));
            // SessionService.LastCartRestaurant must be set before this screen opens; its ID
            // selects which areas are fetched.
            _shopService.GetGbDeliveryAreaList(SessionService.LastCartRestaurant.ID, HandleGetGbDeliveryAreaListCompleted);
        }

        private void HandleGetGbDeliveryAreaListCompleted(RestResponse<GbDeliveryAreaListResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Success &&
                    response.Data != null && response.Data.ErrorCode == ErrorCodes.NONE)
                {
                    // Looks the list view up again before binding. The adapter is built over the
                    // returned list itself, which _deliveryAreaList also keeps.
                    InitializeViewControls();
                    _deliveryAreaList = response.Data.DeliveryAreas;
                    _deliveryAreaAdapter = new GbDeliveryAreaAdapter(this, _deliveryAreaList);
                    _deliveryAreaListView.Adapter = _deliveryAreaAdapter;
                }
                else
                {
                    // A failed or rejected reply leaves the list unbound, with the waiting dialog
                    // already hidden.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        #endregion
    }
}
