/*
 * Shows the current company's announcements in a list and opens a dialog with an announcement's
 * title when a row is chosen. OnCreate resolves the dialogs and shop service from the container
 * and sets the layout, then ViewDidLoad sets the title and finds the list view. Every OnResume
 * reloads the list: a waiting dialog appears, the shop service is asked for the announcements, and
 * its callback builds a fresh adapter on the UI thread. A list tap goes to the adapter's
 * RowButtonClick, which raises TableRowSelected back into HandleTableRowSelected.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class AnnouncementScreen : BaseScreen
	{
        private IMessageDialog _messageDialog;
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private List<AnnouncementDTO> _announcementList;
        private AnnouncementAdapter _announcementAdapter;

		private ListView _announcementListView;

        public AnnouncementScreen()
		{
		}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _messageDialog										= Container.Resolve<IMessageDialog>();
            _waitingDialog										= Container.Resolve<IWaitingDialog>();
            _shopService										= Container.Resolve<ShopService>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.announcement_screen);
			
			// ViewDidLoad must run after SetContentView, because InitializeViewControls looks the
			// list view up in the inflated layout.
			ViewDidLoad ();
        }
        
        public void ViewDidLoad()
        {
            Title												= Lang.Get(LangKey.Announcements);

            InitializeViewControls();
        }

		protected override void OnResume()
		{
			base.OnResume ();
			
			// Loading here rather than in OnCreate refreshes the list each time the screen comes
			// back to the foreground.
			LoadList ();
		}

        private void InitializeViewControls()
        {
			_announcementListView								= FindViewById<ListView>(this.GetId("AnnouncementScreenAnnouncementListView"));
        }

		private void LoadList()
		{
			_waitingDialog.Show(this, Lang.Get(LangKey.TryingToGetTheAnnouncements));
			_shopService.GetAnnouncementList (SessionService.Company.ID, HandleGetAnnouncementListCompleted);
		}

		private void HandleGetAnnouncementListCompleted(RestResponse<AnnouncementListResponse> response)
		{
			// The waiting dialog and the list view are touched only inside RunOnUiThread, whatever
			// thread invokes the callback.
			RunOnUiThread(() =>
			{
                _waitingDialog.Hide();
                // All three checks must pass: transport success, a non-null body and an ErrorCode
                // of 0. Any other result is passed to the shop service's error message, even when
                // the body is null.
                if (response.ResponseStatus == RestResponseStatus.Success && response.Data != null && response.Data.ErrorCode == 0)
				{
					InitializeViewControls();
					
					_announcementList									= new List<AnnouncementDTO> (response.Data.Announcements);
					_announcementAdapter								= new AnnouncementAdapter(this, _announcementList);
					_announcementAdapter.TableRowSelected				+= HandleTableRowSelected;
					// Removing the handler before adding it keeps exactly one click handler on the
					// list view, however many times the list reloads.
					_announcementListView.ItemClick						-= HandleAnnouncementItemClick;
					_announcementListView.ItemClick						+= HandleAnnouncementItemClick;
					_announcementListView.Adapter						= _announcementAdapter;
				}
				else
				{
					_shopService.ShowErrorMessage (this, response.Data);
				}
			});
		}

		private void HandleAnnouncementItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			_announcementAdapter.RowButtonClick(e.Position);
		}

		private void HandleTableRowSelected(object sender, int rowIndex, object data)
		{
			var announcement										= (AnnouncementDTO)data;
			
			_messageDialog.Show(this, Lang.Get(LangKey.TheAnnouncement), announcement.Title, Lang.Get(LangKey.Close));
		}
	}
}
