/*
 * Lists three address types and hands the picked one back to the activity that started this
 * screen. OnCreate sets the background and layout, then ViewDidLoad sets the localized title and
 * wires the list. A list click goes to the adapter's RowButtonClick, and the adapter's selection
 * event reaches HandleTableRowSelected. That handler packs the key and name into an Intent, sets
 * result code 2000 and closes the screen.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class AddressTypeScreen : BaseScreen
    {
        /// <summary>
        /// This is sent as the result code in place of Result.Ok, so the caller has to test for
        /// 2000.
        /// </summary>
        public static int AddressTypeResultCode = 2000;
        /// <summary>
        /// These are the extra names under which the chosen key, stored as an int, and its
        /// localized name are put in the result Intent.
        /// </summary>
        public static String AddressTypeExtraKeyName = "AddressTypeKey";
        public static String AddressTypeExtraValueName = "AddressTypeValue";

        private AddressTypeAdapter _addressTypeAdapter;
        private ListView _addressTypeListView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.address_type_screen);
            ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.ADDRESS_TYPE);
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            _addressTypeListView = FindViewById<ListView>(Resource.Id.AddressTypeScreenAddressTypeListView);
            _addressTypeAdapter = new AddressTypeAdapter(this, GetAddressTypeList());
            _addressTypeAdapter.TableRowSelected += new TableRowSelectedHandler(HandleTableRowSelected);
            // Each row click is forwarded by position, so the adapter decides which item is
            // reported.
            _addressTypeListView.ItemClick += (sender, e) =>
            {
                _addressTypeAdapter.RowButtonClick(e.Position);
            };
            _addressTypeListView.Adapter = _addressTypeAdapter;
        }

        private List<KeyValuePair<byte, String>> GetAddressTypeList()
        {
            // Keys 1 to 3 are the values returned to the caller, and the names are localized when
            // the list is built.
            return new List<KeyValuePair<byte, String>>()
            {
                new KeyValuePair<byte, string>((byte)1, Lang.Get(LangKey.HOME)),
                new KeyValuePair<byte, string>((byte)2, Lang.Get(LangKey.WORK)),
                new KeyValuePair<byte, string>((byte)3, Lang.Get(LangKey.CAMPUS)),
            };
        }

        private void HandleTableRowSelected(object sender, int rowIndex, object data)
        {
            Intent returnIntent = new Intent();
            // The byte key is widened and stored as an int extra, so picking the second row
            // returns 2 under AddressTypeKey.
            returnIntent.PutExtra(AddressTypeExtraKeyName, (int)((KeyValuePair<byte, String>)data).Key);
            returnIntent.PutExtra(AddressTypeExtraValueName, ((KeyValuePair<byte, String>)data).Value);
            SetResult((Result)AddressTypeResultCode, returnIntent);
            // Finish closes the screen right after the result is set, so one click both picks and
            // returns.
            Finish();
        }
    }
}
