/*
 * Turns a mobile app link into an action on the given element: pushing a page onto its navigation
 * stack, opening an external URL or app, composing an email, confirming a phone call, or updating
 * the session's restaurant, order method and cart. Pages and services come from the shared
 * Container, with ParameterOverride values filling in constructor arguments by name. Whether the
 * company has several restaurants decides if category and product links go through the location
 * search first or straight to the order methods page. None of the navigation or launcher tasks are
 * awaited, so the method returns before the action finishes, and an unhandled link type does
 * nothing.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Magnet.Mobile.Helpers
{
    public static class AppLinkHelper
    {
        public static void Navigate(NavigableElement element, MobileAppLinkDTO mobileAppLink)
        {
            // Computed for every link type, though only the category and product branches read it;
            // with more than one restaurant the user picks a location first.
            var multipleRestaurants = Container.Resolve<ISessionService>().Company.Restaurants.Count > 1;

            var userService = Container.Resolve<IUserService>();

            switch (mobileAppLink.LinkType)
            {
                case MobileAppLinkType.ExternalLink:
                    if (mobileAppLink.ExternalLink.Url.ToLowerInvariant().StartsWith("http://") ||
                        mobileAppLink.ExternalLink.Url.ToLowerInvariant().StartsWith("https://"))
                    {
                        element.Navigation.PushAsync(Container.Resolve<WebViewPage>(new ParameterOverride("url", mobileAppLink.ExternalLink)));
                    }
                    else
                    {
                        // Only opens when the CanOpen check finished normally and returned true; a
                        // fault, cancellation or false result leaves the link silently unopened.
                        Launcher.CanOpenAsync(mobileAppLink.ExternalLink.Url).ContinueWith(x =>
                        {
                            if (x.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && x.Result)
                            {
                                // The continuation may run off the UI thread, so opening is
                                // marshalled back to the main thread.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Launcher.OpenAsync(mobileAppLink.ExternalLink.Url);
                                });
                            }
                        });
                    }

                    break;
                case MobileAppLinkType.MobileAppPage:
                    // Page types other than MenuOrder and Feedback fall through without navigating.
                    switch (mobileAppLink.Page.PageType)
                    {
                        case MobileAppPageType.MenuOrder:
                            // InjectionParameter<T>(null) passes a typed null, so the override
                            // matches the constructor parameter by type even though no value is
                            // given.
                            element.Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.Order),
                                                                                                new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)),
                                                                                                new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                            break;
                        case MobileAppPageType.Feedback:
                            element.Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.Feedback),
                                                                                               new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)),
                                                                                               new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                            break;
                    }
                    break;
                case MobileAppLinkType.Category:
                    // Only ID and Name come from the link; the target page receives this partial
                    // CategoryDTO.
                    var category = new CategoryDTO { ID = mobileAppLink.Category.ID, Name = mobileAppLink.Category.Name };

                    if (multipleRestaurants)
                    {
                        element.Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.ProductList),
                                                                                           new ParameterOverride("category", category),
                                                                                           new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                    }
                    else
                    {
                        // With a single restaurant there is no location to choose, so the user
                        // goes straight to picking an order method.
                        element.Navigation.PushAsync(Container.Resolve<OrderMethodsPage>(new ParameterOverride("category", category),
                                                                                         new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                    }
                    break;
                case MobileAppLinkType.Product:
                    // As with categories, only ID and Name are carried into the new ProductDTO.
                    var product = new ProductDTO { ID = mobileAppLink.Product.ID, Name = mobileAppLink.Product.Name };

                    if (multipleRestaurants)
                    {
                        element.Navigation.PushAsync(Container.Resolve<LocationSearchPage>(new ParameterOverride("navigateScreen", NavigateScreen.ProductDetail),
                                                                                           new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)),
                                                                                           new ParameterOverride("product", product)));
                    }
                    else
                    {
                        element.Navigation.PushAsync(Container.Resolve<OrderMethodsPage>(new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)),
                                                                                         new ParameterOverride("product", product)));
                    }
                    break;
                case MobileAppLinkType.Email:
                    // The compose task is not awaited, so any failure in opening the mail composer
                    // isn't observed here.
                    Xamarin.Essentials.Email.ComposeAsync(new EmailMessage
                    {
                        To = new List<string> { mobileAppLink.Email.ToAdress },
                        Subject = mobileAppLink.Email.Subject,
                        Body = mobileAppLink.Email.Body
                    });
                    break;
                case MobileAppLinkType.PhoneCall:
                    // The dialer opens only on the positive button; the negative action is null,
                    // so declining just closes the dialog.
                    Container.Resolve<IMessageDialog>().Confirm(Lang.Get(LangKey.CONFIRMATION),
                                                                string.Format(Lang.Get(LangKey.CALL_PHONE_FORMAT), mobileAppLink.PhoneCall.Phone),
                                                                Lang.Get(LangKey.YES), Lang.Get(LangKey.NO),
                                                                () =>
                    {
                        PhoneDialer.Open(mobileAppLink.PhoneCall.Phone);
                    }, null);

                    break;
                case MobileAppLinkType.Survey:
                    // Without a session token the survey can't be opened, so the account landing
                    // page is shown modally instead.
                    if (string.IsNullOrEmpty(userService.SessionToken))
                    {
                        element.Navigation.PushModalAsync(ScreenHelper.GetAccountLandingPage());
                    }
                    else
                    {
                        element.Navigation.PushAsync(Container.Resolve<SurveyPage>(new ParameterOverride("surveyID", mobileAppLink.Survey.ID)));
                    }
                    break;
                case MobileAppLinkType.Location:

                    var sessionService = Container.Resolve<ISessionService>();

                    // A null Location makes this branch do nothing.
                    if (mobileAppLink.Location != null)
                    {
                        // Switching to a different restaurant drops the cart token so the old cart
                        // isn't reused; when no restaurant was set before, the token is kept.
                        if (sessionService.LastCartRestaurant != null && sessionService.LastCartRestaurant.ID != mobileAppLink.Location.RestaurantID)
                        {
                            userService.CartToken = null;
                        }

                        // Single throws if the link's restaurant ID matches no restaurant in the
                        // company list, or more than one.
                        sessionService.LastCartRestaurant = sessionService.Company.Restaurants.Where(x => x.ID == mobileAppLink.Location.RestaurantID).Single();

                        // With an order method in the link the user goes directly to the menu;
                        // without one, the order methods page lets them choose.
                        if (mobileAppLink.Location.OrderMethod.HasValue)
                        {
                            // Changing order method also drops the cart token; keeping the same
                            // one keeps the cart.
                            if (sessionService.LastOrderMethod != mobileAppLink.Location.OrderMethod.Value)
                            {
                                userService.CartToken = null;
                            }

                            sessionService.LastOrderMethod = mobileAppLink.Location.OrderMethod.Value;
                            element.Navigation.PushAsync(ScreenHelper.GetMenuPage());
                        }
                        else
                        {
                            element.Navigation.PushAsync(Container.Resolve<OrderMethodsPage>(new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)),
                                                                                             new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))));
                        }
                    }
                    break;
            }
        }
    }
}
