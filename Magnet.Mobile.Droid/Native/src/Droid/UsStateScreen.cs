/*
 * A picker that lists the company's states and returns the chosen one to the activity that started
 * it. The list is fetched on every OnResume, and when the reply arrives the UI thread binds a new
 * UsStateAdapter. A row tap goes from the list view's ItemClick to the adapter's RowButtonClick
 * and then to HandleTableRowSelected, which sets the result and finishes.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;


namespace Magnet.Mobile.Droid
{
    [Activity]
    public class UsStateScreen : BaseScreen
    {
        /// <summary>
        /// Used as the result code itself rather than a standard OK, so callers check resultCode
        /// against 2031 and then read the ID and name extras.
        /// </summary>
        public static int UsStateResultCode = 2031;
        public static string UsStateIDExtraName = "UsStateID";
        public static string UsStateNameExtraName = "UsStateName";

        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;

        private List<UsStateDTO> _stateList;
        private UsStateAdapter _stateAdapter;
        private ListView _stateListView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _shopService = Container.Resolve<ShopService>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.us_state_screen);
            ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.stateChoose);
            InitializeViewControls();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Loading in OnResume refetches the list, with its waiting dialog, each time the
            // screen returns to the front.
            LoadList();            
        }

        private void InitializeViewControls()
        {
            _stateListView = FindViewById<ListView>(this.GetId("UsStateScreenStateListView"));
        }

        private void LoadList()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.MessagePleaseWait));
            // SessionService.Company must be loaded, since the states are fetched by its ID.
            _shopService.GetUsStateList(SessionService.Company.ID, HandleGetCityListCompleted);
        }

        private void HandleGetCityListCompleted(RestResponse<UsStateListResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Success &&
                    response.Data != null && response.Data.ErrorCode == ErrorCodes.NONE)
                {
                    InitializeViewControls();
                   
                    _stateList = response.Data.States;
                    _stateAdapter = new UsStateAdapter(this, _stateList);
                    // Each successful load builds a new adapter, and the selection handler is
                    // attached to that new adapter.
                    _stateAdapter.TableRowSelected += HandleTableRowSelected;

                    // A tap goes through the adapter rather than straight to
                    // HandleTableRowSelected, so the row's DTO reaches the handler as data.
                    _stateListView.ItemClick += (sender, e) =>
                    {
                        _stateAdapter.RowButtonClick(e.Position);                        
                    };

                    _stateListView.Adapter = _stateAdapter;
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
            // data is the UsStateDTO from the tapped row; its ID and Name go back under the
            // UsStateID and UsStateName extras.
            intent.PutExtra(UsStateIDExtraName, ((UsStateDTO)data).ID);
            intent.PutExtra(UsStateNameExtraName, ((UsStateDTO)data).Name);
            SetResult((Result)UsStateResultCode, intent);
            Finish();            
        }
    }
}
