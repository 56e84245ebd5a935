using Android.App;
using Android.OS;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Shows the working hours of SessionService.LastCartRestaurant, one group per order method,
    /// as CategoryScreen last loaded them.
    /// </summary>
    [Activity]
    public class WorkingHourScreen : BaseScreen
    {
        private WorkingHourAdapter _workingHourAdapter;
        private ExpandableListView _workingHourListView;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            SetContentView(Resource.Layout.working_hour_screen);

            ViewDidLoad();
        }

        public void ViewDidLoad() {
            Title = Lang.Get(LangKey.WORKING_HOURS);
            InitializeViewControls();
        }

        private void InitializeViewControls() {
            _workingHourAdapter = new WorkingHourAdapter(this, SessionService.LastCartRestaurant);
            _workingHourListView = FindViewById<ExpandableListView>(Resource.Id.WorkingHourScreenWorkingHourListView);
            _workingHourListView.SetAdapter(_workingHourAdapter);
            // Every order method opens expanded, so all hours show without a tap.
            for (int i = 0; i < _workingHourAdapter.GroupCount; i++) {
                _workingHourListView.ExpandGroup(i);
            }
        }
    }
}
