/*
 * Read-only activity that lists the delivery areas of the restaurant in the last cart. OnCreate
 * resolves the waiting dialog and shop service, then ViewDidLoad sets the title, finds the list
 * view and starts a single load. The completion handler runs on the UI thread and either binds a
 * new TrDeliveryAreaAdapter or shows the server error. Unlike the address screen, loading happens
 * once at creation, not on each resume, and rows have no tap handling.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class TrDeliveryAreaScreen : BaseScreen
	{
		private IWaitingDialog _waitingDialog;
		private ShopService _shopService;

		private TrDeliveryAreaAdapter _deliveryAreaAdapter;
		private List<TrDeliveryAreaDTO> _deliveryAreaList;

		private ListView _deliveryAreaListView;

		// constructors
		public TrDeliveryAreaScreen() { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// resolve instances
			_waitingDialog = this.Container.Resolve<IWaitingDialog>();
			_shopService = this.Container.Resolve<ShopService>();

			Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			SetContentView(Resource.Layout.tr_delivery_area_screen);
			this.ViewDidLoad();
		}

		public void ViewDidLoad()
		{
			this.Title = Lang.Get(LangKey.TrDeliveryAreas);

			this.InitializeViewControls();

			this.LoadList();
		}

		#region Private methods

		private void InitializeViewControls()
		{
			this._deliveryAreaListView = FindViewById<ListView>(this.GetId("TrDeliveryAreaScreenDeliveryAreaListView"));
		}

		private void LoadList()
		{
			_waitingDialog.Show(this, Lang.Get(LangKey.LoadingList));
			// SessionService.LastCartRestaurant must be set before this screen opens, because its
			// ID is read here.
			_shopService.GetTrDeliveryAreaList(SessionService.LastCartRestaurant.ID, HandleGetTrDeliveryAreaListCompleted);
		}

		private void HandleGetTrDeliveryAreaListCompleted(RestResponse<TrDeliveryAreaListResponse> response)
		{
			this.RunOnUiThread(delegate
			{
				_waitingDialog.Hide();

				if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
				{
					InitializeViewControls();

					// The response list is used as is, not copied, so the adapter shares it with
					// the response object.
					_deliveryAreaList = response.Data.DeliveryAreas;
					_deliveryAreaAdapter = new TrDeliveryAreaAdapter(this, _deliveryAreaList);
					_deliveryAreaListView.Adapter = _deliveryAreaAdapter; 
				}
				else
				{
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}

		#endregion
	}
}
