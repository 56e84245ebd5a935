/*
 * Shows the values of one product option as a toggle list and lets the user pick several of them.
 * Taps change a private working list of value IDs and the row flags, and the option item is left
 * alone until OK. OK checks the count against the option's MinSelected and MaxSelected, then
 * writes the list back to the item, pops the page and raises MultiSelectOptionSelected. Cancel and
 * the hardware back button ask for confirmation only when a tap has happened.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Magnet.Mobile.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiSelectOptionPage : ContentPage
    {
        IMessageDialog _messageDialog;
        ShopService _shopService;
        CompanyService _companyService;
        IUserService _userService;
        ISessionService _sessionService;
        public event EventHandler<ProductOptionItemDTO> MultiSelectOptionSelected;

        ProductOptionItemDTO _productOptionItem;
        /// <summary>
        /// Set by the first tap and never cleared, so toggling a row back to its start still counts
        /// as a change.
        /// </summary>
        bool _selectionChanged;
        List<int> _selectedOptionValues = new List<int>();
        List<OptionValueListViewItemDTO> _optionValueListViewItems;

        public MultiSelectOptionPage(IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, ProductOptionItemDTO productOptionItem)
        {
            InitializeComponent();
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _productOptionItem = productOptionItem;
            // A copy of the item's selected IDs, so taps change only this page's list until OK
            // assigns it to the item.
            _selectedOptionValues.AddRange(_productOptionItem.SelectedOptionValues);
            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            Title = _productOptionItem.ProductOption.Name;
            // The navigation back button is hidden, and the Cancel toolbar item takes its place.
            NavigationPage.SetHasBackButton(this, false);
            CancelToolbarItem.Text = Lang.Get(LangKey.CANCEL);
            CancelToolbarItem.Clicked += (s, e) =>
            {
                if (_selectionChanged)
                {
                    _messageDialog.Confirm(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONFIRM_CANCEL_CHANGES), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO), () => { Navigation.PopAsync(); });
                }
                else
                {
                    Navigation.PopAsync();
                }
            };
            // Row flags come from the item's starting selection; for values 1, 2 and 3 with [2]
            // selected, only row 2 starts checked.
            _optionValueListViewItems = _productOptionItem.ProductOption.Values.Select(x => new OptionValueListViewItemDTO() { IsSelected = _productOptionItem.SelectedOptionValues.Contains(x.ID), ID = x.ID, Name = x.Name, Price = x.Price }).ToList();
            MultiSelectOptionListView.ItemsSource = _optionValueListViewItems;
            MultiSelectOptionListView.ItemSelected += MultiSelectOptionListView_ItemSelected;
            OkButton.Text = Lang.Get(LangKey.OK);
            OkButton.Clicked += OkButton_Clicked;
        }
        /// <summary>
        /// Returning true stops the default back navigation so the dialog decides; false lets the
        /// page pop at once.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (_selectionChanged)
            {
                _messageDialog.Confirm(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONFIRM_CANCEL_CHANGES), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO), () => { Navigation.PopAsync(); });
                return true;
            }
            return false;
        }

        private void MultiSelectOptionListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with null, which this
            // check ignores; clearing it lets the same row be tapped again.
            if (e.SelectedItem != null)
            {
                _selectionChanged = true;
                var item = (OptionValueListViewItemDTO)e.SelectedItem;
                if (item.IsSelected)
                    _selectedOptionValues.Remove(item.ID);
                else
                    _selectedOptionValues.Add(item.ID);

                // Flipped after the list is updated, so the row flag and the ID list stay in step.
                item.IsSelected = !item.IsSelected;
                MultiSelectOptionListView.SelectedItem = null;
            }
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            // A bound of zero means no bound; when both bounds are nonzero and equal, an exact
            // count is required, so Min = Max = 2 with 3 picked shows this warning.
            if (_productOptionItem.ProductOption.MinSelected != 0 && _productOptionItem.ProductOption.MaxSelected != 0 && _productOptionItem.ProductOption.MinSelected == _productOptionItem.ProductOption.MaxSelected && _selectedOptionValues.Count != _productOptionItem.ProductOption.MinSelected)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.SELECT_EQUAL_WARNING_FORMAT), _productOptionItem.ProductOption.MinSelected), Lang.Get(LangKey.OK));
                return;
            }
            // For example, Min 2 and Max 0 with one value picked fails here.
            if (_productOptionItem.ProductOption.MinSelected != 0 && _productOptionItem.ProductOption.MinSelected > _selectedOptionValues.Count)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.SELECT_MIN_WARNING_FORMAT), _productOptionItem.ProductOption.MinSelected), Lang.Get(LangKey.OK));
                return;
            }
            if (_productOptionItem.ProductOption.MaxSelected != 0 && _productOptionItem.ProductOption.MaxSelected < _selectedOptionValues.Count)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.SELECT_MAX_WARNING_FORMAT), _productOptionItem.ProductOption.MaxSelected), Lang.Get(LangKey.OK));
                return;
            }
            // The working list itself is assigned, not a copy, so the item and this page share it
            // from here on.
            _productOptionItem.SelectedOptionValues = _selectedOptionValues;
            Navigation.PopAsync();
            // Raised right after PopAsync is started; the pop is not awaited.
            OnMultiSelectOptionSelected(_productOptionItem);
        }

        public void OnMultiSelectOptionSelected(ProductOptionItemDTO productOptionItem)
        {
            MultiSelectOptionSelected?.Invoke(this, productOptionItem);
        }

    }
}
