/*
 * Picker that lists the districts of one city/town and returns the chosen one to the screen that
 * launched it. The town ID comes from the "cityTownID" extra, defaulting to 0, and survives
 * recreation through the saved bundle. Every OnResume shows a waiting dialog and requests the
 * districts for the session company and that town. A successful reply binds an adapter whose row
 * selection puts the district's ID and name in the result intent and finishes. Any other reply
 * shows ShopService's error message.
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
	public class DistrictScreen : BaseScreen
	{
		IWaitingDialog _waitingDialog;
		ShopService _shopService;

		List<DistrictDTO> _districtList;
		DistrictAdapter _districtAdapter;
		/// <summary>
		/// Parent town whose districts are listed; 0 if the launcher passed none.
		/// </summary>
		int _cityTownID;

		ListView _districtListView;

		/// <summary>
		/// Shared statics let the caller recognise this result and read the extras by the same
		/// names.
		/// </summary>
		public static int DistrictResultCode = 2013;
		public static string DistrictIDExtraName = "DistrictID";
		public static string DistrictNameExtraName = "DistrictName";

		protected override void OnCreate (Bundle bundle)
		{			
			base.OnCreate (bundle);
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_shopService = Container.Resolve<ShopService>();

			// On recreation the saved bundle value is used in place of the intent extra.
			if (bundle != null) {
				_cityTownID = bundle.GetInt ("cityTownID", 0);
			} else {
				_cityTownID = Intent.GetIntExtra ("cityTownID", 0);
			}

			Window.SetBackgroundDrawableResource (this.GetDrawableId ("background"));
			SetContentView (Resource.Layout.district_screen);

			ViewDidLoad ();		
		}

		public void ViewDidLoad ()
		{					
			Title = Lang.Get (LangKey.ADDRESS_DISTRICT);

			InitializeViewControls ();	
		}
			
		protected override void OnResume ()
		{
			base.OnResume ();

			LoadList();
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			outState.PutInt ("cityTownID", _cityTownID);
			base.OnSaveInstanceState (outState);
		}			

		void InitializeViewControls ()
		{
			_districtListView = FindViewById<ListView> (Resource.Id.DistrictScreenDistrictListView);
		}

		void LoadList ()
		{
			_waitingDialog.Show (this, Lang.Get (LangKey.LOADING_PROCESS));
			// Scoped by both the session company and the stored town ID.
			_shopService.GetDistrictList (SessionService.Company.ID, _cityTownID, HandleGetDistrictListCompleted);
		}

		void HandleGetDistrictListCompleted (RestResponse<BaseResponse<List<DistrictDTO>>> response)
		{
			RunOnUiThread (() => {
				_waitingDialog.Hide ();

				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
					// The list view is looked up again before the adapter is attached.
					InitializeViewControls ();

					_districtList = new List<DistrictDTO> (response.Data.Data);
					_districtAdapter = new DistrictAdapter (this, _districtList);
					_districtAdapter.TableRowSelected += HandleTableRowSelected;
					// Taps are forwarded to the adapter, which raises TableRowSelected carrying
					// the row's DistrictDTO.
					_districtListView.ItemClick += (sender, e) => {
						_districtAdapter.RowButtonClick (e.Position);
					};
					_districtListView.Adapter = _districtAdapter;
					return;
				}

				_shopService.ShowErrorMessage (this, response.Data);
			});
		}

		void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			var district = (DistrictDTO)data;

			var intent = new Intent ();
			intent.PutExtra (DistrictIDExtraName, district.ID);
			intent.PutExtra (DistrictNameExtraName, district.Name);
			// Sent as a custom result code instead of Ok, so callers must check
			// DistrictResultCode.
			SetResult ((Result)DistrictResultCode, intent);
			Finish ();
		}
	}
}
