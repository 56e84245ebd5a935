/*
 * Shows the outcome of a finished checkout. When the checkout response asks for a status check, it
 * polls the shop service every five seconds until the order is accepted or rejected. The
 * constructor stores the injected services and the response, then sets up the image, the labels
 * and the timer. Each timer tick posts to the main thread and starts one status request unless one
 * is already in flight. The callback clears that flag, stores the status and, on a non-pending
 * result, stops polling and updates the view. The OK button returns to the root page, asking for
 * confirmation first while the order is unresolved.
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CheckoutCompletedPage : ContentPage
  {
    /// <summary>
    /// Read by the timer tick's return value. Once this is true, the next tick returns false and
    /// Device.StartTimer stops repeating.
    /// </summary>
    private bool _stopTimer;
    /// <summary>
    /// Set before a request starts and cleared in its callback. A slow response therefore makes
    /// later ticks skip instead of sending overlapping calls.
    /// </summary>
    private bool _checkingStatus;

    /// <summary>
    /// Null until the first successful response. The OK button treats null the same as Pending.
    /// </summary>
    private OrderStatusDTO _orderStatus;

    private IWaitingDialog _waitingDialog;
    private IMessageDialog _messageDialog;
    private ShopService _shopService;
    private IUserService _userService;
    private ISessionService _sessionService;

    private CheckoutResponse _checkoutResponse;

    public CheckoutCompletedPage(IWaitingDialog waitingDialog,
                                 IMessageDialog messageDialog,
                                 ShopService shopService,
                                 IUserService userService,
                                 ISessionService sessionService,
                                 CheckoutResponse checkoutResponse)
    {
      InitializeComponent();

      _waitingDialog = waitingDialog;
      _messageDialog = messageDialog;
      _shopService = shopService;
      _userService = userService;
      _sessionService = sessionService;

      _checkoutResponse = checkoutResponse;

      InitializeViewControls();
    }

    protected override bool OnBackButtonPressed() => false;
    #region Private Methods

    private void InitializeViewControls()
    {
      NavigationPage.SetHasBackButton(this, false);

      Title = Lang.Get(LangKey.ORDER_STATUS);

      // Without a status check the order counts as completed at once, and no timer is started.
      if (_checkoutResponse.OrderStatusCheck)
      {
        CheckoutComplateImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.icwairt.png");
        OrderStatusLabel.Text = Lang.Get(LangKey.ORDER_CONFIRMATION);
        OrderStatusDetailLabel.Text = Lang.Get(LangKey.WAITING_FOR_ORDER_STATUS);
        // The first request is sent five seconds after the page opens.
        Device.StartTimer(TimeSpan.FromSeconds(5), HandleTimerTick);
      }
      else
      {
        CheckoutComplateImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.icdone.png");
        OrderStatusLabel.Text = Lang.Get(LangKey.ORDER_COMPLETED);
        OrderStatusDetailLabel.Text = String.Empty;
      }

      DoneButton.Text = Lang.Get(LangKey.OK);
      DoneButton.Clicked += HandleOkButtonClick;
    }

    private bool HandleTimerTick()
    {
      // The in-flight flag is tested and set on the main thread, where the callback also clears
      // it, so both sides touch it on one thread.
      Device.BeginInvokeOnMainThread(() =>
      {
        if (!_checkingStatus)
        {
          _checkingStatus = true;
          _shopService.GetOrderStatus(_sessionService.Company.ID, _checkoutResponse.OrderID, HandleGetOrderStatus);
        }
      });

      // The posted action may not have run yet. A stop set by the latest response therefore ends
      // the timer on a following tick, not this one.
      return !_stopTimer;
    }

    private void HandleOkButtonClick(object sender, EventArgs e)
    {
      if (_checkoutResponse.OrderStatusCheck)
      {
        // Leaving before a final status needs a confirmation. Choosing no (null action) keeps the
        // page open and polling.
        if (_orderStatus == null || _orderStatus.Status == OrderStatus.Pending)
        {
          _messageDialog.Confirm(Lang.Get(LangKey.WARNING),
                                 Lang.Get(LangKey.CONFIRM_EXIT_STATUS),
                                 Lang.Get(LangKey.YES),
                                 Lang.Get(LangKey.NO),
                                 () =>
          {
            _stopTimer = true;
            Navigation.PopToRootAsync(true);
          },
          null);

          return;
        }
      }

      _stopTimer = true;
      Navigation.PopToRootAsync(true);
    }

    private void ShowOrderStatus()
    {
      if (_orderStatus.Status == OrderStatus.Accepted)
      {
        CheckoutComplateImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.icdone.png");
        OrderStatusLabel.Text = Lang.Get(LangKey.ORDER_ACCEPTED);

        // A missing or zero Eta shows no time. For example, Eta 25 with Delivery fills both
        // delivery formats with 25. TableOrder only sets the detail label.
        if (_orderStatus.Eta.HasValue && _orderStatus.Eta.Value != 0)
        {
          switch (_orderStatus.OrderMethod)
          {
            case OrderMethod.Delivery:
            {
              OrderStatusDetailLabel.Text = String.Format(Lang.Get(LangKey.ORDER_STATUS_DELIVERY_FORMAT), _orderStatus.Eta.Value);

              OrderStatusEtaLabel.IsVisible = true;
              OrderStatusEtaLabel.Text = String.Format(Lang.Get(LangKey.ORDER_STATUS_DELIVERY_FORMAT_MINUTES), _orderStatus.Eta.Value);
            }
            break;
            case OrderMethod.Pickup:
            {
              OrderStatusDetailLabel.Text = String.Format(Lang.Get(LangKey.ORDER_STATUS_PICKUP_FORMAT), _orderStatus.Eta.Value);

              OrderStatusEtaLabel.IsVisible = true;
              OrderStatusEtaLabel.Text = String.Format(Lang.Get(LangKey.ORDER_STATUS_PICKUP_FORMAT_MINUTES), _orderStatus.Eta.Value);
            }
            break;
            case OrderMethod.TableOrder:
            {
              OrderStatusDetailLabel.Text = String.Format(Lang.Get(LangKey.ORDER_STATUS_TABLEORDER_FORMAT), _orderStatus.Eta.Value);
            }
            break;
          }

        }
        else
        {
          OrderStatusDetailLabel.Text = String.Empty;
        }
      }
      else if (_orderStatus.Status == OrderStatus.Rejected)
      {
        CheckoutComplateImage.Source = ImageSource.FromResource("Magnet.Mobile.Images.icerror.png");
        OrderStatusLabel.Text = Lang.Get(LangKey.ORDER_REJECTED);
        OrderStatusDetailLabel.TextColor = Color.Red;
        OrderStatusDetailLabel.FontSize = 18;
        OrderStatusDetailLabel.Text = _orderStatus.RejectReason;
      }
    }

    private void HandleGetOrderStatus(RestResponse<BaseResponse<OrderStatusDTO>> response)
    {
      Device.BeginInvokeOnMainThread(() =>
      {
        _checkingStatus = false;

        // A failed request, a missing body or a non-zero ErrorCode leaves _orderStatus unchanged
        // and the timer running, so the next tick retries.
        if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
        {
          _orderStatus = response.Data.Data;

          // Only Accepted or Rejected end polling. A Pending result keeps the timer running and
          // leaves the screen unchanged.
          if (_orderStatus.Status != OrderStatus.Pending)
          {
            _stopTimer = true;
            ShowOrderStatus();
          }
        }
      });
    }
    #endregion
  }
}
