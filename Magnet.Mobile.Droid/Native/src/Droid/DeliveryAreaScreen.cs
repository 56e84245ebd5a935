/*
 * Lists the delivery areas of the restaurant last used for the cart. On create it sets the title,
 * finds the list view and starts an asynchronous fetch behind a waiting dialog. The callback moves
 * to the UI thread and hides the dialog, then either binds a fresh adapter to the results or shows
 * the service's error message.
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
    public class DeliveryAreaScreen : BaseScreen
    {
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private DeliveryAreaAdapter _deliveryAreaAdapter;
        private List<DeliveryAreaDTO> _deliveryAreaList;
        private ListView _deliveryAreaListView;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _shopService = Container.Resolve<ShopService>();
            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            SetContentView(Resource.Layout.delivery_area_screen);

            ViewDidLoad();
        }

        public void ViewDidLoad() {
            Title = Lang.Get(LangKey.DELIVERY_AREAS);
            InitializeViewControls();
            LoadList();
        }

        private void InitializeViewControls() {
            _deliveryAreaListView = FindViewById<ListView>(Resource.Id.DeliveryAreaScreenMainListView);
        }

        private void LoadList() {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));

            // SessionService.LastCartRestaurant must be set before this screen opens; the result
            // arrives in HandleGetDeliveryAreaListCompleted.
            _shopService.GetDeliveryAreaList(
                SessionService.LastCartRestaurant.ID,
                HandleGetDeliveryAreaListCompleted
            );
        }

        private void HandleGetDeliveryAreaListCompleted(RestResponse<BaseResponse<List<DeliveryAreaDTO>>> response) {
            // Dialog and view updates are marshaled through RunOnUiThread, so they run on the UI
            // thread no matter which thread delivers the callback.
            RunOnUiThread(() => {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Completed && (response.Data != null && response.Data.ErrorCode == 0)) {
                    InitializeViewControls();
                    _deliveryAreaList = response.Data.Data;
                    _deliveryAreaAdapter = new DeliveryAreaAdapter(this, _deliveryAreaList);
                    _deliveryAreaListView.Adapter = _deliveryAreaAdapter;
                } else {
                    // Data can be null when a request fails, so the error code and message are
                    // read with null propagation and passed on as null.
                    _shopService.ShowErrorMessage(this, (ErrorCode?)response.Data?.ErrorCode, response.Data?.Message);
                }
                    
            });
        }
    }
}
