/*
 * Picker activity that shows the districts of one county and returns the chosen one to its caller.
 * The county ID arrives as the trCountyID intent extra. The list is fetched for the session
 * company and that county on every OnResume. A row tap goes from the list view to the adapter's
 * RowButtonClick, and the resulting row-selected event reaches HandleTableRowSelected. That
 * handler puts the district's ID and name into a result intent and finishes the activity.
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
	public class TrDistrictScreen : BaseScreen
	{
		/// <summary>
		/// Public so the caller can match this result code and read the extras by these names.
		/// </summary>
		public static int TrDistrictResultCode = 2013;
		public static string TrDistrictIDExtraName = "TrDistrictID";
		public static string TrDistrictNameExtraName = "TrDistrictName";

		private IWaitingDialog _waitingDialog;
		private ShopService _shopService;

		private int _countyID;
		private List<TrDistrictDTO> _districtList;
		private TrDistrictAdapter _districtAdapter;

		private ListView _districtListView;
		
		// constructors
		public TrDistrictScreen() { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// resolve instances
			_waitingDialog = this.Container.Resolve<IWaitingDialog>();
			_shopService = this.Container.Resolve<ShopService>();

			// A missing extra gives 0, which is still sent to the server as the county ID.
			_countyID = this.Intent.GetIntExtra("trCountyID", 0);

			Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			SetContentView(Resource.Layout.tr_district_screen);
			this.ViewDidLoad();
		}

		public void ViewDidLoad()
		{
			this.Title = Lang.Get(LangKey.SelectDistrict);
			this.InitializeViewControls();
		}

		protected override void OnResume()
		{
			base.OnResume();

			this.LoadList();
		}

		#region Private methods

		private void InitializeViewControls()
		{
			this._districtListView = FindViewById<ListView>(this.GetId("TrDistrictScreenDistrictListView"));
		}

		private void LoadList()
		{
			_waitingDialog.Show(this, Lang.Get(LangKey.LoadingList));
			_shopService.GetTrDistrictList(SessionService.Company.ID, _countyID, HandleGetTrDistrictListCompleted);
		}

		private void HandleGetTrDistrictListCompleted(RestResponse<TrDistrictListResponse> response)
		{
			this.RunOnUiThread(delegate
			{
				_waitingDialog.Hide();

				if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
				{
					InitializeViewControls();

					// The returned districts are copied, so the adapter holds its own list.
					_districtList = new List<TrDistrictDTO>(response.Data.Districts);
					_districtAdapter = new TrDistrictAdapter(this, _districtList);
					_districtAdapter.TableRowSelected += HandleTableRowSelected;
					_districtListView.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) { _districtAdapter.RowButtonClick(e.Position); };
					_districtListView.Adapter = _districtAdapter;
				}
				else
				{
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}

		private void HandleTableRowSelected(object sender, int rowIndex, object data)
		{
			var intent = new Intent();
			intent.PutExtra(TrDistrictScreen.TrDistrictIDExtraName, (data as TrDistrictDTO).ID);
			intent.PutExtra(TrDistrictScreen.TrDistrictNameExtraName, (data as TrDistrictDTO).Name);

			// The custom code is cast to Result, so the caller receives this value rather than Ok
			// as the result code.
			this.SetResult((Result)TrDistrictScreen.TrDistrictResultCode, intent);
			this.Finish();
		}

		#endregion
	}
}
