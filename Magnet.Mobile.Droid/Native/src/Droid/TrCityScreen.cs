/*
 * Shows a city list from the server and returns the tapped city to the caller. The list is fetched
 * each time the activity resumes, and a waiting dialog stays up until the asynchronous callback
 * arrives. On success a TrCityAdapter is bound to the ListView, list taps are forwarded to the
 * adapter's RowButtonClick, and the adapter's TableRowSelected event is handled by
 * HandleTableRowSelected. That handler puts the city's ID and name into an intent and finishes
 * with TrCityResultCode, the value TrAddAddressScreen matches in OnActivityResult.
 */
using System;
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
    [Activity (LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask)]			
    public class TrCityScreen : BaseScreen
    {
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        List<TrCityDTO> _cityList;
        TrCityAdapter _cityAdapter;

        #region UI Elements

        ListView _cityListView;
        #endregion

        /// <summary>
        /// This is the activity result code that callers compare in OnActivityResult. The two
        /// strings are the extra keys for the returned ID and name.
        /// </summary>
        public static int TrCityResultCode = 2011;
        public static String TrCityIDExtraName = "TrCityID";
        public static String TrCityNameExtraName = "TrCityName";

        public TrCityScreen() : base()
        {
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            this._waitingDialog = this.Container.Resolve<IWaitingDialog>();
            this._shopService = this.Container.Resolve<ShopService>();
            this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            this.SetContentView (Resource.Layout.tr_city_screen);

            this.ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            this.Title = Lang.Get (LangKey.CITY);

            this.InitializeViewControls();
        } 

        /// <summary>
        /// Loading here rather than in OnCreate repeats the request whenever the screen comes back
        /// to the foreground.
        /// </summary>
        protected override void OnResume ()
        {
            base.OnResume();

            this.LoadList();
        }

        private void InitializeViewControls()
        {
            this._cityListView = this.FindViewById<ListView> (this.GetId("TrCityScreenCityListView"));
        }

        private void LoadList()
        {
            this._waitingDialog.Show(this, Lang.Get(LangKey.LOADING));
            // The request is scoped only by the session's company ID; no parent filter applies at
            // this level.
            this._shopService.GetTrCityList(SessionService.Company.ID, 
                                              this.HandleGetCityListCompleted);
        }
        
        private void HandleGetCityListCompleted(RestResponse<TrCityListResponse> response)
        {
            this.RunOnUiThread(() =>
            {
                this._waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == ErrorCode.Success)
                {
                    // The ListView is looked up again before binding, and the response's Cities
                    // list is handed to the adapter as is.
                    this.InitializeViewControls();
                    this._cityList = response.Data.Cities;
                    this._cityAdapter = new TrCityAdapter(this, _cityList);
                    this._cityAdapter.TableRowSelected += HandleTableRowSelected;
                    this._cityListView.ItemClick += (object sender, ListView.ItemClickEventArgs e) => {
                        this._cityAdapter.RowButtonClick(e.Position);
                    };
                    this._cityListView.Adapter = this._cityAdapter;
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
			});		
        }

        /// <summary>
        /// data is the row item supplied by the adapter, cast to TrCityDTO. The (Result) cast
        /// carries the custom code 2011 through the activity result mechanism.
        /// </summary>
        private void HandleTableRowSelected(object sender, int rowIndex, object data)
        {
            Intent intent = new Intent();
            intent.PutExtra(TrCityScreen.TrCityIDExtraName, ((TrCityDTO) data).ID); 
            intent.PutExtra(TrCityScreen.TrCityNameExtraName, ((TrCityDTO) data).Name); 
            this.SetResult((Result)TrCityScreen.TrCityResultCode, intent);
            this.Finish ();
        }
    }
}
