using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Ticks the values of one multi-select option. Reads the option as a JSON
    /// ProductOptionListDTO under MultiSelectOptionExtraName and, after each change, sets it as the
    /// result under the same name with result code MultiSelectOptionResultCode, so Back returns the
    /// selection. At most MaxSelected values can be ticked (0: no limit); the minimum is checked
    /// when the product is added to the cart.
    /// </summary>
    [Activity]
    public class MultiSelectOptionScreen : BaseScreen
    {
        public static int MultiSelectOptionResultCode = 1004;
        public static string MultiSelectOptionExtraName = "ProductOption";

        private IMessageDialog _messageDialog;
        private IJsonHelper _jsonHelper;

        private ProductOptionListDTO _productOption;
        private MultiSelectOptionAdapter _optionAdapter;
        private ListView _optionListView;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            _messageDialog = Container.Resolve<IMessageDialog>();
            _jsonHelper = Container.Resolve<IJsonHelper>();

            _productOption = _jsonHelper.DeserializeObject<ProductOptionListDTO>(Intent.GetStringExtra(MultiSelectOptionExtraName));

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.multi_select_option_screen);

            ViewDidLoad();
        }

        public void ViewDidLoad() {
            Title = _productOption.ProductOption.Name;
            InitializeViewControls();
        }

        private void InitializeViewControls() {
            _optionAdapter = new MultiSelectOptionAdapter(this, _productOption);
            _optionAdapter.MultiSelectOptionCellChecked += HandleMultiSelectOptionCellChecked;
            _optionListView = FindViewById<ListView>(Resource.Id.MultiSelectOptionScreenOptionListView);
            _optionListView.Adapter = _optionAdapter;
        }

        private void HandleMultiSelectOptionCellChecked(object sender, bool isChecked, int optionValueID) {
            ProductOptionDTO option = _productOption.ProductOption;
            if (isChecked && option.MaxSelected != 0 && _productOption.SelectedOptionValues.Count >= option.MaxSelected) {
                // One tick too many is taken back.
                ((MultiSelectOptionCell)sender).Checked = false;
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.SELECT_MAX_WARNING_FORMAT), option.MaxSelected), Lang.Get(LangKey.OK));
                return;
            }

            if (isChecked) {
                _productOption.SelectedOptionValues.Add(optionValueID);
            } else {
                _productOption.SelectedOptionValues.Remove(optionValueID);
            }

            var result = new Intent();
            result.PutExtra(MultiSelectOptionExtraName, _jsonHelper.SerializeObject(_productOption));
            SetResult((Result)MultiSelectOptionResultCode, result);
        }
    }
}
