/*
 * Lists the counties of the city ID passed in the launching intent and returns the tapped county
 * to the caller. The city ID is read once in OnCreate, and the list is fetched on every resume
 * under a waiting dialog. On success a TrCountyAdapter is bound to the ListView, list taps are
 * forwarded to the adapter's RowButtonClick, and the adapter's TableRowSelected event is handled
 * by HandleTableRowSelected. That handler returns the county's ID and name with
 * TrCountyResultCode, which TrAddAddressScreen matches to set the county and clear the district.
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
    public class TrCountyScreen : BaseScreen
    {
        IWaitingDialog _waitingDialog;
        ShopService _shopService;
        List<TrCountyDTO> _countyList;
        TrCountyAdapter _countyAdapter;
        Int32 _cityID;

        #region UI Elements

        ListView _countyListView;
        #endregion

        /// <summary>
        /// This is the result code TrAddAddressScreen compares in OnActivityResult. The two strings
        /// are the extra keys for the returned ID and name.
        /// </summary>
        public static int TrCountyResultCode = 2012;
        public static String TrCountyIDExtraName = "TrCountyID";
        public static String TrCountyNameExtraName = "TrCountyName";

        public TrCountyScreen() : base()
        {
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            this._waitingDialog = this.Container.Resolve<IWaitingDialog>();
            this._shopService = this.Container.Resolve<ShopService>();
            // The caller puts the chosen city under "trCityID". If the extra is absent, 0 is used
            // and sent to the service unchanged.
            this._cityID = this.Intent.GetIntExtra("trCityID", 0);

            this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            this.SetContentView (Resource.Layout.tr_county_screen);

            this.ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            this.Title = Lang.Get (LangKey.COUNTY);

            this.InitializeViewControls();
        } 

        /// <summary>
        /// Because loading happens on resume, the request repeats each time the screen returns to
        /// the foreground.
        /// </summary>
        protected override void OnResume ()
        {
            base.OnResume();

            this.LoadList();
        }

        private void InitializeViewControls()
        {
            this._countyListView = this.FindViewById<ListView> (this.GetId("TrCountyScreenCountyListView"));
        }

        private void LoadList()
        {
            this._waitingDialog.Show(this, Lang.Get(LangKey.LOADING));
            // Both the company and the city ID narrow the list, so the counties shown depend on
            // the city chosen before this screen opened.
            this._shopService.GetTrCountyList(SessionService.Company.ID, 
                                              this._cityID, 
                                              this.HandleGetTrCountyListCompleted);
        }
        
        private void HandleGetTrCountyListCompleted(RestResponse<TrCountyListResponse> response)
        {
            this.RunOnUiThread(() =>
            {
                this._waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == ErrorCode.Success)
                {
                    // The ListView is looked up again before binding the new adapter.
                    this.InitializeViewControls();
                    // Copies Counties into a new list, so the adapter holds its own list instance.
                    // A null Counties throws here because the List constructor rejects null.
                    this._countyList = new List<TrCountyDTO>(response.Data.Counties);
                    this._countyAdapter = new TrCountyAdapter(this, _countyList);
                    this._countyAdapter.TableRowSelected += HandleTableRowSelected;
                    this._countyListView.ItemClick += (object sender, ListView.ItemClickEventArgs e) => {
                        this._countyAdapter.RowButtonClick(e.Position);
                    };
                    this._countyListView.Adapter = this._countyAdapter;
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
			});		
        }

        /// <summary>
        /// data is the row item supplied by the adapter, cast to TrCountyDTO. The (Result) cast
        /// carries the custom code 2012 back to the caller.
        /// </summary>
        private void HandleTableRowSelected(object sender, int rowIndex, object data)
        {
            Intent intent = new Intent();
            intent.PutExtra(TrCountyScreen.TrCountyIDExtraName, ((TrCountyDTO) data).ID); 
            intent.PutExtra(TrCountyScreen.TrCountyNameExtraName, ((TrCountyDTO) data).Name); 
            this.SetResult((Result)TrCountyScreen.TrCountyResultCode, intent);
            this.Finish ();
        }
    }
}
