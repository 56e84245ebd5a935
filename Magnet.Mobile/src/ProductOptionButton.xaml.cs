/*
 * Shows one product option as a tappable row and records the user's choice in the option item it
 * was given. Single-select options use the hidden picker, and the choice is committed when the
 * picker loses focus. Multi-select options open a separate selection page and rebuild the label
 * from the IDs that page reports back. Both paths write into the same ProductOptionItemDTO and
 * then raise MultiOptionSelected or SingleOptionSelected so the parent can react.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductOptionButton : ContentView
    {
        private ProductOptionItemDTO _productOptionItem;
        private ISessionService _sessionService;

        public ProductOptionButton(ProductOptionItemDTO productOptionItem)
        {
            _productOptionItem = productOptionItem;
            // The session supplies the company currency that is used to format prices in the
            // picker path.
            _sessionService = Container.Resolve<ISessionService>();

            InitializeComponent();

            NameLabel.Text = _productOptionItem.ProductOption.Name;

            ValueLabel.Text = Lang.Get(LangKey.SELECT_OPTION);

            // Multi-select options never fill the picker, so only the tap command's page route
            // applies to them.
            if(!productOptionItem.ProductOption.IsMultiSelect)
            {
                ValuePicker.Unfocused += ValuePicker_Unfocused;
                ValuePicker.ItemsSource = productOptionItem.ProductOption.Values;
            }


            MainFlexLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    if (!productOptionItem.ProductOption.IsMultiSelect)
                    {
                        ValuePicker.Focus();
                        return;
                    }

                    // The override is matched by the constructor parameter name
                    // "productOptionItem", so renaming that parameter breaks this injection.
                    var page = Container.Resolve<MultiSelectOptionPage>(new Unity.Resolution.ParameterOverride("productOptionItem", _productOptionItem));
                    page.MultiSelectOptionSelected += MultiSelectOptionPage_MultiSelectOptionSelected;
                    Navigation.PushAsync(page);
                })
            });
        }

        /// <summary>
        /// Joins the names of the selected values with " / ", then cuts off the trailing separator.
        /// For example, IDs 3 and 5 named Red and Blue give "Red / Blue / ", which becomes "Red /
        /// Blue". Single throws unless each ID matches exactly one value.
        /// </summary>
        private void MultiSelectOptionPage_MultiSelectOptionSelected(object sender, ProductOptionItemDTO productOptionItem)
        {
            string result = string.Empty;

            foreach (int selectedOptionValueID in productOptionItem.SelectedOptionValues)
            {
                ProductOptionValueDTO productOptionValue = productOptionItem.ProductOption.Values.Single(x => x.ID == selectedOptionValueID);

                result += productOptionValue.Name + " / ";
            }

            if (productOptionItem.SelectedOptionValues.Count > 0)
            {
                result = result.Remove(result.Length - 3, 3);
                ValueLabel.Text = result;
                OnMultiOptionSelected();
            }
            else
            {
                ValueLabel.Text = Lang.Get(LangKey.SELECT_OPTION);
                OnMultiOptionSelected();
            }
        }

        private void ValuePicker_Unfocused(object sender, FocusEventArgs e)
        {
            // Clearing first keeps at most one ID stored. With no picker selection the list stays
            // empty, the label stays as it was, and no event is raised.
            _productOptionItem.SelectedOptionValues.Clear();

            ProductOptionValueDTO productOptionValue = (ProductOptionValueDTO)ValuePicker.SelectedItem;
            if (productOptionValue != null)
            {
                _productOptionItem.SelectedOptionValues.Add(productOptionValue.ID);

                string text = productOptionValue.Name;

                string formattedPriceString = CurrencyHelper.GetFormatted(_sessionService.Company.Currency, productOptionValue.Price);
                // A price suffix is added only when the price is positive, e.g. "Large [+formatted
                // price]".
                if (productOptionValue.Price > 0)
                {
                    text += $" [{(productOptionValue.Price > 0 ? "+" : "")}{formattedPriceString}]";
                }

                ValueLabel.Text = text;

                OnSingleOptionSelected(_productOptionItem, productOptionValue);
            }
        }

        public void OnMultiOptionSelected() => MultiOptionSelected?.Invoke(this, _productOptionItem);

        public void OnSingleOptionSelected(ProductOptionItemDTO productOptionItem, ProductOptionValueDTO productOptionValue) =>
            SingleOptionSelected?.Invoke(this, new Tuple<ProductOptionItemDTO, ProductOptionValueDTO>(productOptionItem, productOptionValue));
        public event EventHandler<ProductOptionItemDTO> MultiOptionSelected;
        public event EventHandler<Tuple<ProductOptionItemDTO, ProductOptionValueDTO>> SingleOptionSelected;
    }
}
