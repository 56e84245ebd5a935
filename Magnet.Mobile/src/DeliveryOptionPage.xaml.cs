/*
 * Shows the caller's delivery options under a localized title. When the user picks one, it raises
 * DeliveryOptionSelected with that option and then pops itself off the navigation stack.
 */
using System.Collections.Generic;
using Magnet.Mobile.DTO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryOptionPage : ContentPage
    {
        /// <summary>
        /// Raised with the chosen option before the page pops.
        /// </summary>
        public event DeliveryOptionSelectedHandler DeliveryOptionSelected;

        private List<DeliveryOptionDTO> _deliveryOptionList;
        public DeliveryOptionPage(List<DeliveryOptionDTO> deliveryOptionList)
        {
            InitializeComponent();

            _deliveryOptionList = deliveryOptionList;
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.DELIVERY_OPTIONS);
            DeliveryOptionsListView.ItemSelected += DeliveryOptionsListView_ItemSelected;
        }

        private void DeliveryOptionsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // If the selection is cleared, SelectedItem is null, and that null is passed on as the
            // option.
            var deliveryOption = (DeliveryOptionDTO)e.SelectedItem;
            OnDeliveryOptionSelected(deliveryOption);
        }

        protected override void OnAppearing()
        {
            // The stored list is bound here, so it is bound again each time the page appears.
            DeliveryOptionsListView.ItemsSource = _deliveryOptionList;
            base.OnAppearing();
        }

        private void OnDeliveryOptionSelected(DeliveryOptionDTO deliveryOption)
        {
            DeliveryOptionSelected?.Invoke(this, deliveryOption);
            // Subscribers have already run by this point; the pop is started but not awaited.
            Navigation.PopAsync();
        }
    }
}
