/*
 * Shows a list of payment methods passed in as JSON and, unless the screen is read-only, returns
 * the tapped one to the caller as a JSON result extra. The list and the read-only flag come from
 * the saved bundle when the activity is recreated, otherwise from the launching intent.
 * OnSaveInstanceState writes them back under the same keys. OnCreate sets the content view before
 * ViewDidLoad because InitializeViewControls looks up the list view in that layout. List clicks
 * are forwarded to the adapter by position, and a row selected there is handled by
 * HandleTableRowSelected.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Net;
using Android.Views;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class PaymentMethodScreen : BaseScreen
    {
		/// <summary>
		/// Cast to Result and passed to SetResult on a selection; it is neither Ok (-1) nor
		/// Canceled (0), so a receiver has to match this exact value.
		/// </summary>
		public static int PaymentMethodResultCode = 1000;
		public static string PaymentMethodExtraName = "PaymentMethod";

		private IJsonHelper _jsonHelper;

		private PaymentMethodAdapter _paymentMethodAdapter;
		private ListView _paymentMethodListView;

		private List<PaymentMethodDTO> _paymentMethods;
		private bool _isReadOnly;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			_jsonHelper = Container.Resolve<IJsonHelper> ();

			if (bundle != null) {
				_paymentMethods = _jsonHelper.DeserializeObject<List<PaymentMethodDTO>> (bundle.GetString ("paymentMethods"));
				// Defaults to true when the key is absent, so a missing flag leaves rows
				// unselectable.
				_isReadOnly = bundle.GetBoolean ("isReadOnly", true);
			} else {
				_paymentMethods = _jsonHelper.DeserializeObject<List<PaymentMethodDTO>> (this.Intent.GetStringExtra ("paymentMethods"));
				// Same default as the bundle path: no extra means read-only.
				_isReadOnly = this.Intent.GetBooleanExtra ("isReadOnly", true);
			}

            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            SetContentView (Resource.Layout.payment_method_screen);

			this.ViewDidLoad ();
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			// Stored as JSON under the key OnCreate reads back, so a recreated screen shows the
			// same list.
			outState.PutString ("paymentMethods", _jsonHelper.SerializeObject (_paymentMethods));
			outState.PutBoolean ("isReadOnly", _isReadOnly);
			base.OnSaveInstanceState (outState);
		}

		public void ViewDidLoad ()
		{
			this.Title = Lang.Get (LangKey.PAYMENT_METHOD);
			this.InitializeViewControls ();
		}

		private void InitializeViewControls ()
		{
			_paymentMethodAdapter = new PaymentMethodAdapter (this, _paymentMethods, _isReadOnly);
			_paymentMethodAdapter.TableRowSelected += HandleTableRowSelected;

			_paymentMethodListView = FindViewById<ListView> (Resource.Id.PaymentMethodScreenPaymentMethodListView);
			_paymentMethodListView.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
				_paymentMethodAdapter.RowButtonClick(e.Position);
			};
			_paymentMethodListView.Adapter = _paymentMethodAdapter;
		}

		private void HandleTableRowSelected (object sender, int rowIndex, object data)
		{
			// In read-only mode a selection is ignored and the screen stays open.
			if (!_isReadOnly) {
				var intent = new Intent ();
				// The row data is serialized as given, so the caller must deserialize it as the
				// type the adapter passed.
				intent.PutExtra (PaymentMethodExtraName, _jsonHelper.SerializeObject (data));
				SetResult ((Result)PaymentMethodResultCode, intent);
				Finish ();
			}
		}
    }
}
