/*
 * Lists the tables of SessionService.LastCartRestaurant, returns the picked table's ID with result
 * code 1001 and closes. List clicks go to the adapter's RowButtonClick, whose TableRowSelected
 * event carries the TableDTO to HandleTableRowSelected.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class TableScreen : BaseScreen
	{
		public static int TableResultCode = 1001;
		public static string TableExtraName = "Table";

		private TableAdapter _tableAdapter;
		private ListView _tableListView;

		public TableScreen () : base () {}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			Window.SetBackgroundDrawableResource (ViewExtension.GetDrawableId (this, "background"));
			SetContentView (Resource.Layout.table_screen);

			ViewDidLoad ();
		}

		public void ViewDidLoad ()
		{
			Title = Lang.Get (LangKey.Table);

			InitializeViewControls ();
		}

		private void InitializeViewControls ()
		{
			// CheckOutScreen later looks the returned ID up in this same Tables list to show the
			// table's name.
			_tableAdapter = new TableAdapter (this, SessionService.LastCartRestaurant.Tables);
			_tableAdapter.TableRowSelected += HandleTableRowSelected;
		
			_tableListView = (ListView)FindViewById<ListView>(ViewExtension.GetId(this, "TableScreenTableListView"));
			_tableListView.ItemClick += (sender, e) => _tableAdapter.RowButtonClick(e.Position);	
			_tableListView.Adapter = _tableAdapter;
		}

		private void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			var intent = new Intent();
			// Only the table ID is returned; the caller recovers the name from the session's table
			// list.
			intent.PutExtra (TableExtraName, ((TableDTO)data).ID);
			SetResult ((Result)TableResultCode, intent);

			Finish ();
		}
	}
}
