/*
 * Lets the user pick how to order from the last cart restaurant. Row clicks in the list view are
 * forwarded to the adapter. The adapter's row-selected event then stores the chosen method in the
 * session and opens the category screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;


namespace Magnet.Mobile.Droid
{
    [Activity]
    public class OrderMethodScreen : BaseScreen
    {
        private OrderMethodAdapter _orderMethodAdapter;
        private ListView _orderMethodListView;
        
        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            SetContentView(Resource.Layout.order_method_screen);

            ViewDidLoad();
        }

        public void ViewDidLoad() {
            Title = Lang.Get(LangKey.ORDER_METHOD);
            InitializeViewControls();
        }

        private void InitializeViewControls() {
            // Built from SessionService.LastCartRestaurant.OrderMethods, so that restaurant must
            // be set before this screen opens.
            _orderMethodAdapter = new OrderMethodAdapter(this, SessionService.LastCartRestaurant.OrderMethods);
            _orderMethodAdapter.TableRowSelected += HandleTableRowSelected;

            _orderMethodListView = FindViewById<ListView>(Resource.Id.OrderMethodScreenMainListView);
            // The list's own click is relayed to RowButtonClick, which raises the TableRowSelected
            // event handled below.
            _orderMethodListView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => {
                _orderMethodAdapter.RowButtonClick(e.Position);
            };
            _orderMethodListView.Adapter = _orderMethodAdapter;
        }

        private void HandleTableRowSelected(object sender, int rowIndex, object data) {
            // The data is the adapter's item at that row, so the cast to OrderMethodDTO holds.
            OrderMethodDTO omDTO = (OrderMethodDTO)data;
            SessionService.LastOrderMethod = omDTO.OrderMethod;

            var categoryScreen = new Intent(this, typeof(CategoryScreen));
            StartActivity(categoryScreen);
        }
    }
}
