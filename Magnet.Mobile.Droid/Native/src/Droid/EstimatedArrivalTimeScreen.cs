/*
 * Offers a fixed list of arrival times and returns the chosen one to the screen that started it.
 * The adapter is built from GetEstimatedArrivalTimeList, and list clicks are forwarded to its
 * RowButtonClick. The adapter's TableRowSelected event lands in HandleTableRowSelected. That
 * handler puts the minutes and the label into the result intent, sets result code 1003 and closes
 * the screen.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity]
	public class EstimatedArrivalTimeScreen : BaseScreen
	{
		/// <summary>
		/// CheckOutScreen launches this screen with this code and matches the returned result code
		/// against it.
		/// </summary>
		public static int EstimatedArrivalTimeResultCode = 1003;
		public static string EstimatedArrivalTimeExtraKeyName = "EstimatedArrivalTimeKey";
		public static string EstimatedArrivalTimeExtraValueName = "EstimatedArrivalTimeValue";

		private EstimatedArrivalTimeAdapter _estimatedArrivalTimeAdapter;
		private ListView _estimatedArrivalTimeListView;

		public EstimatedArrivalTimeScreen () : base () {}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			Window.SetBackgroundDrawableResource (ViewExtension.GetDrawableId (this, "background"));
			SetContentView (Resource.Layout.estimated_arrival_time_screen);

			ViewDidLoad ();
		}

		public void ViewDidLoad ()
		{
			Title = Lang.Get (LangKey.ESTIMATED_ARRIVAL_TIME);

			InitializeViewControls ();
		}

		private void InitializeViewControls ()
		{
			_estimatedArrivalTimeAdapter = new EstimatedArrivalTimeAdapter (this, GetEstimatedArrivalTimeList ());
			_estimatedArrivalTimeAdapter.TableRowSelected += HandleTableRowSelected;

			_estimatedArrivalTimeListView = (ListView)FindViewById<ListView> (ViewExtension.GetId (this, "EstimatedArrivalTimeScreenEstimatedArrivalTimeListView"));
			// The click goes through the adapter so the selected pair comes back through
			// TableRowSelected.
			_estimatedArrivalTimeListView.ItemClick += (sender, e) => _estimatedArrivalTimeAdapter.RowButtonClick (e.Position);	
			_estimatedArrivalTimeListView.Adapter = _estimatedArrivalTimeAdapter;
		}

		private List<KeyValuePair<byte, string>> GetEstimatedArrivalTimeList ()
		{
			var estimatedArrivalTimeList = new List<KeyValuePair<byte, string>> ();
			// Lang.Get(LangKey.MINUTE_FORMAT) is used as a format string with one placeholder, e.g. 15
			// gives the localized "15 min" label.
			estimatedArrivalTimeList.Add (new KeyValuePair<byte, string> (15, String.Format (Lang.Get (LangKey.MINUTE_FORMAT), 15)));
			estimatedArrivalTimeList.Add (new KeyValuePair<byte, string> (30, String.Format (Lang.Get (LangKey.MINUTE_FORMAT), 30)));
			estimatedArrivalTimeList.Add (new KeyValuePair<byte, string> (45, String.Format (Lang.Get (LangKey.MINUTE_FORMAT), 45)));
			estimatedArrivalTimeList.Add (new KeyValuePair<byte, string> (60, String.Format (Lang.Get (LangKey.MINUTE_FORMAT), 60)));

			return estimatedArrivalTimeList;
		}

		private void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			var intent = new Intent();
			// data is the boxed pair from the adapter; the byte key is widened to int because the
			// reader uses GetIntExtra, e.g. 30 minutes is stored as int 30.
			intent.PutExtra (EstimatedArrivalTimeExtraKeyName, (int)((KeyValuePair<byte, string>)data).Key);
			intent.PutExtra (EstimatedArrivalTimeExtraValueName, ((KeyValuePair<byte, string>)data).Value);
			SetResult ((Result)EstimatedArrivalTimeResultCode, intent);

			Finish ();
		}
	}
}
