/*
 * Picker that lists the session company's states/provinces and returns the chosen one to its
 * caller. It takes no input, so nothing is read from the intent or saved across recreation. Every
 * OnResume shows a waiting dialog and requests the list. On success an adapter is bound whose row
 * selection stores the ID and name in the result intent under a custom result code and closes the
 * screen. Otherwise ShopService shows the error.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	[Activity]			
	public class StateProvinceScreen: BaseScreen
	{
		IWaitingDialog _waitingDialog;
		ShopService _shopService;

		List<StateProvinceDTO> _stateProvinceList;
		StateProvinceAdapter _stateProvinceAdapter;

		ListView _stateProvinceListView;

		/// <summary>
		/// Static so launching screens can compare the result code and read the extras using these
		/// names.
		/// </summary>
		public static int StateProvinceResultCode = 2011;
		public static string StateProvinceIDExtraName = "StateProvinceID";
		public static string StateProvinceNameExtraName = "StateProvinceName";

		protected override void OnCreate (Bundle bundle)
		{			
			base.OnCreate (bundle);

			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_shopService = Container.Resolve<ShopService>();

			Window.SetBackgroundDrawableResource (this.GetDrawableId ("background"));
			SetContentView (Resource.Layout.state_province_screen);

			ViewDidLoad ();		
		}

		public void ViewDidLoad ()
		{					
			Title = Lang.Get (LangKey.ADDRESS_STATE_PROVINCE);

			InitializeViewControls ();	
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			LoadList();
		}

		void InitializeViewControls ()
		{
			_stateProvinceListView = FindViewById<ListView> (Resource.Id.StateProvinceScreenMainListView);
		}

		void LoadList ()
		{
			_waitingDialog.Show (this, Lang.Get (LangKey.LOADING_PROCESS));
			// The only filter is the session company's ID.
			_shopService.GetStateProvinceList (SessionService.Company.ID, HandleGetStateProvinceListCompleted);
		}

		void HandleGetStateProvinceListCompleted (RestResponse<BaseResponse<List<StateProvinceDTO>>> response)
		{
			RunOnUiThread (() => {
				_waitingDialog.Hide ();

				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
					// The list view reference is looked up again before binding.
					InitializeViewControls ();

					// The adapter is given the returned list itself.
					_stateProvinceList = response.Data.Data;
					_stateProvinceAdapter = new StateProvinceAdapter (this, _stateProvinceList);
					_stateProvinceAdapter.TableRowSelected += HandleTableRowSelected;
					// Taps go to the adapter, which raises TableRowSelected with the row's
					// StateProvinceDTO.
					_stateProvinceListView.ItemClick += (sender, e) => {
						_stateProvinceAdapter.RowButtonClick (e.Position);
					};
					_stateProvinceListView.Adapter = _stateProvinceAdapter;
					return;
				}

				_shopService.ShowErrorMessage (this, response.Data);
			});
		}

		void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			var stateProvince = (StateProvinceDTO)data;

			var intent = new Intent ();
			intent.PutExtra (StateProvinceIDExtraName, stateProvince.ID);
			intent.PutExtra (StateProvinceNameExtraName, stateProvince.Name);
			// The custom code is cast to Result and used as the result code instead of Ok, so
			// callers match it against StateProvinceResultCode.
			SetResult ((Result)StateProvinceResultCode, intent);
			Finish ();
		}
	}
}
