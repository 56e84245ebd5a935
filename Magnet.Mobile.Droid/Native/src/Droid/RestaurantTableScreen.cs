/*
 * Fetches the restaurant tables for the session's last cart restaurant and returns the tapped
 * table to the caller as JSON. LoadList runs on every OnResume: it shows a waiting dialog and
 * calls ShopService with a completion callback. The callback moves to the UI thread, hides the
 * dialog, and either binds a new adapter over the returned list or shows the service's error
 * message. Selecting a row serializes that table and finishes with RestaurantTableResultCode. No
 * state is saved in OnSaveInstanceState; the list comes from the service each time the screen
 * resumes.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Net;
using Android.Views;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class RestaurantTableScreen : BaseScreen
    {
		/// <summary>
		/// Custom result code set only when a table is picked; it is neither Ok nor Canceled.
		/// </summary>
		public static int RestaurantTableResultCode = 1002;
		public static string RestaurantTableExtraName = "RestaurantTable";

		private IWaitingDialog _waitingDialog;
		private ShopService _shopService;

		private IJsonHelper _jsonHelper;

		private List<RestaurantTableDTO> _tableList;
		private RestaurantTableAdapter _tableAdapter;

		private ListView _mainListView;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			_waitingDialog = Container.Resolve<IWaitingDialog> ();
			_shopService = Container.Resolve<ShopService> ();

			_jsonHelper = Container.Resolve<IJsonHelper> ();

			Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
			SetContentView (Resource.Layout.restaurant_table_screen);

			this.ViewDidLoad ();
		}

		public void ViewDidLoad ()
		{
			this.Title = Lang.Get (LangKey.TABLE);
			InitializeViewControls ();
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// Refetches on every resume, so returning to this screen reloads the tables from the
			// service.
			LoadList ();
		}

		private void InitializeViewControls ()
		{
			_mainListView = FindViewById<ListView> (Resource.Id.RestaurantTableScreenMainListView);
		}

		private void LoadList ()
		{
			_waitingDialog.Show (this, Lang.Get (LangKey.LOADING_PROCESS));
			// SessionService.LastCartRestaurant is dereferenced here, so it must be set before
			// this screen opens.
			_shopService.GetRestaurantTables (SessionService.LastCartRestaurant.ID, HandleGetRestaurantTableListCompleted);
		}

		private void HandleGetRestaurantTableListCompleted (RestResponse<BaseResponse<List<RestaurantTableDTO>>> response)
		{
			// Views are touched only inside this block, which runs on the UI thread wherever the
			// service invokes the callback.
			RunOnUiThread (() => {
				_waitingDialog.Hide ();

				// All three checks must pass: the request completed, a body was parsed, and the
				// body's ErrorCode is 0.
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
					InitializeViewControls ();

					_tableList = response.Data.Data;
					_tableAdapter = new RestaurantTableAdapter (this, _tableList);
					_tableAdapter.TableRowSelected += HandleTableRowSelected;

					_mainListView.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
						_tableAdapter.RowButtonClick (e.Position);
					};
					_mainListView.Adapter = _tableAdapter;
				} else {
					// response.Data can be null here when the request itself did not complete.
					_shopService.ShowErrorMessage (this, response.Data);
				}
			});
		}

		private void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			var intent = new Intent ();
			// The cast requires the adapter to pass a RestaurantTableDTO; any other type throws
			// InvalidCastException.
			intent.PutExtra (RestaurantTableExtraName, _jsonHelper.SerializeObject ((RestaurantTableDTO)data));
			SetResult ((Result)RestaurantTableResultCode, intent);
			Finish ();
		}
    }
}
