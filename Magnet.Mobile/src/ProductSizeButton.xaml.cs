/*
 * A view that pairs a localized size label with a picker listing the product's sizes. Tapping
 * anywhere on the layout focuses the picker. Picking an item writes its name into the label and
 * raises SizeSelected with that size.
 */
using Magnet.Mobile.DTO;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductSizeButton : ContentView
    {
        ProductDetailDTO _productDetail;

        public event EventHandler<ProductSizeDTO> SizeSelected;

        public ProductSizeButton(ProductDetailDTO productDetail)
        {
            _productDetail = productDetail;

            // The named elements used below are created here, so this call has to come before they
            // are touched.
            InitializeComponent();

            NameLabel.Text = Lang.Get(LangKey.PRODUCT_SIZE);
            ValueLabel.Text = Lang.Get(LangKey.PLEASE_SELECT);

            ValuePicker.ItemsSource = productDetail.Sizes;
            ValuePicker.SelectedIndexChanged += ValuePicker_SelectedIndexChanged;

            // Focusing the picker from a tap lets the whole layout act as the trigger that opens
            // it.
            MainFlexLayout.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(() => { ValuePicker.Focus(); })});
        }

        private void ValuePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var itm = (ProductSizeDTO)ValuePicker.SelectedItem;
            // SelectedItem is null when no index is selected, so only a real choice updates the
            // label and raises the event.
            if (itm != null)
            {
                ValueLabel.Text = itm.Name;
                OnSizeSelected(itm);
            }
        }

        /// <summary>
        /// Public, so code can also apply a size directly: the label is updated and subscribers are
        /// told in the same way as for a picker choice.
        /// </summary>
        public void OnSizeSelected(ProductSizeDTO productSize)
        {
            ValueLabel.Text = productSize.Name;
            SizeSelected?.Invoke(this, productSize);
        }
    }
}
