/*
 * Shows, as a list, the working hours of the order method the session used last. The constructor
 * stores its dialogs, services and order methods, then fills the list from them. Any row the user
 * taps is deselected at once.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkingHoursPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;

        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        private List<OrderMethodDTO> _orderMethods;

        public WorkingHoursPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog,
            ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService,
            List<OrderMethodDTO> orderMethods)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            _orderMethods = orderMethods;

            // Must run after the fields are set, because it reads the order methods and the
            // session service.
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.WORKING_HOURS);

            WorkingHoursListView.ItemSelected += WorkingHoursListView_ItemSelected;
            // Single throws unless exactly one order method matches the session's last order
            // method.
            WorkingHoursListView.ItemsSource = _orderMethods.Single(x => x.OrderMethod == _sessionService.LastOrderMethod).WorkingHours;
        }

        private void WorkingHoursListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection raises ItemSelected again with a null item, so this check
            // stops that second call from looping.
            if (e.SelectedItem != null)
            {
                WorkingHoursListView.SelectedItem = null;
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
        }
    }
}
