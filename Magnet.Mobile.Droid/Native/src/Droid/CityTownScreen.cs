/*
 * Picker that lists the cities/towns of one state/province and hands the chosen one back to the
 * screen that started it. The province ID arrives in the "stateProvinceID" extra, defaulting to 0,
 * and is saved across recreation. Each OnResume fetches the list for the session company and that
 * province behind a waiting dialog. On success an adapter is bound whose row selection sets the
 * result code and extras to the chosen ID and name, then finishes. Failures go to ShopService's
 * error message.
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
	public class CityTownScreen : BaseScreen
	{
		IWaitingDialog _waitingDialog;
		ShopService _shopService;

		List<CityTownDTO> _cityTownList;
		CityTownAdapter _cityTownAdapter;
		/// <summary>
		/// Parent province whose towns are requested; 0 when no extra was supplied.
		/// </summary>
		int _stateProvinceID;

		ListView _cityTownListView;

		/// <summary>
		/// Public and static so the caller can match this result code and read the extras under the
		/// same names.
		/// </summary>
		public static int CityTownResultCode = 2012;
		public static string CityTownIDExtraName = "CityTownID";
		public static string CityTownNameExtraName = "CityTownName";

		protected override void OnCreate (Bundle bundle)
		{			
			base.OnCreate (bundle);
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_shopService = Container.Resolve<ShopService>();

			// A saved bundle takes precedence over the launch intent when the activity is
			// recreated.
			if (bundle != null) {
				_stateProvinceID = bundle.GetInt ("stateProvinceID", 0);
			} else {
				_stateProvinceID = Intent.GetIntExtra ("stateProvinceID", 0);
			}

			Window.SetBackgroundDrawableResource (this.GetDrawableId ("background"));
			SetContentView (Resource.Layout.city_town_screen);

			ViewDidLoad ();		
		}

		public void ViewDidLoad ()
		{					
			Title = Lang.Get (LangKey.ADDRESS_CITY_TOWN);

			InitializeViewControls ();	
		}
			
		protected override void OnResume ()
		{
			base.OnResume ();

			LoadList();
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			outState.PutInt ("stateProvinceID", _stateProvinceID);
			base.OnSaveInstanceState (outState);
		}			

		void InitializeViewControls ()
		{
			_cityTownListView = FindViewById<ListView> (Resource.Id.CityTownScreenCountyListView);
		}

		void LoadList ()
		{
			_waitingDialog.Show (this, Lang.Get (LangKey.LOADING_PROCESS));
			// The company comes from the session and the province from this screen's stored ID.
			_shopService.GetCityTownList (SessionService.Company.ID, _stateProvinceID, HandleGetCityTownListCompleted);
		}

		void HandleGetCityTownListCompleted (RestResponse<BaseResponse<List<CityTownDTO>>> response)
		{
			RunOnUiThread (() => {
				_waitingDialog.Hide ();

				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
					// The list view reference is looked up again before the adapter is bound.
					InitializeViewControls ();

					_cityTownList = new List<CityTownDTO> (response.Data.Data);
					_cityTownAdapter = new CityTownAdapter (this, _cityTownList);
					_cityTownAdapter.TableRowSelected += HandleTableRowSelected;
					// Row taps are forwarded to the adapter, which raises TableRowSelected with
					// the row's CityTownDTO.
					_cityTownListView.ItemClick += (sender, e) => {
						_cityTownAdapter.RowButtonClick (e.Position);
					};
					_cityTownListView.Adapter = _cityTownAdapter;
					return;
				}

				_shopService.ShowErrorMessage (this, response.Data);
			});
		}

		void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			var cityTown = (CityTownDTO)data;

			var intent = new Intent ();
			intent.PutExtra (CityTownIDExtraName, cityTown.ID);
			intent.PutExtra (CityTownNameExtraName, cityTown.Name);
			// The custom code is cast to Result and sent as the result code, so callers compare
			// against CityTownResultCode rather than Ok.
			SetResult ((Result)CityTownResultCode, intent);
			Finish ();
		}
	}
}
