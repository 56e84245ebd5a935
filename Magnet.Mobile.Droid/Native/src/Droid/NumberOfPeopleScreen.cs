/*
 * Shows the party-size list and returns the first tapped number to the caller, then closes. The
 * adapter raises TableRowSelected, and HandleTableRowSelected puts the value into an intent extra
 * under NumberOfPeopleResultCode before calling Finish.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class NumberOfPeopleScreen : BaseScreen
    {
        private NumberOfPeopleAdapter _numberOfPeopleAdapter;
        private ListView _numberOfPeopleListView;

        /// <summary>
        /// Passed to SetResult as the result code; the caller reads the count from the
        /// NumberOfPeople extra.
        /// </summary>
        public static int NumberOfPeopleResultCode = 1001;
        public static string NumberOfPeopleExtraName = "NumberOfPeople";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.number_of_people_screen);
            ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.NUMBER_OF_PEOPLE);
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            _numberOfPeopleAdapter = new NumberOfPeopleAdapter(this);
            _numberOfPeopleAdapter.TableRowSelected += HandleTableRowSelected;
            _numberOfPeopleListView = FindViewById<ListView>(Resource.Id.NumberOfPeopleScreenNumberOfPeopleListView);
            _numberOfPeopleListView.ItemClick += (sender, e) => _numberOfPeopleAdapter.RowButtonClick(e.Position);
            _numberOfPeopleListView.Adapter = _numberOfPeopleAdapter;
        }

        private void HandleTableRowSelected(object sender, int rowIndex, object data)
        {
            var numberOfPeople = (byte)data;
            var result = new Intent();
            // The byte is sent as an sbyte. Values 1 to 10 fit that range, so the number arrives
            // unchanged.
            result.PutExtra(NumberOfPeopleExtraName, (sbyte)numberOfPeople);
            SetResult((Result)NumberOfPeopleResultCode, result);
            Finish();
        }
    }
}
