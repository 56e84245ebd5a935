/*
 * Turns app enums and numeric ingredient ids into text. The four enum methods are plain switches
 * that return localized text from Lang, or fixed brand names for card types, and null for any
 * value without a case. GetIngredientString instead returns a language key, or an empty string
 * when nothing matches. The class keeps no state, so every call goes back to Lang.Get rather than
 * reusing an earlier result.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;

namespace Magnet.Mobile
{
    /// <summary>
    /// Maps enum values and ids to display text; unmatched values give null, except
    /// GetIngredientString, which gives an empty string.
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// Home, Work and Campus are localized; any other value returns null, so callers must
        /// handle null.
        /// </summary>
        public static string AddressTypeToString(DTO.AddressType addressType)
        {
            // Lang.Get runs on each call and nothing is cached, so a change in what Lang returns
            // shows at the next call.
            switch (addressType)
            {
                case DTO.AddressType.Home:
                    return Lang.Get(LangKey.HOME);
                case DTO.AddressType.Work:
                    return Lang.Get(LangKey.WORK);
                case DTO.AddressType.Campus:
                    return Lang.Get(LangKey.CAMPUS);
                // An AddressType value with no case here, for instance an int cast to the enum
                // that matches no member, falls to this default instead of throwing.
                default: return null;
            }
        }
        
        /// <summary>
        /// Returns the short localized name; a method outside the four listed gives null.
        /// </summary>
        public static string OrderMethodToName(DTO.OrderMethod orderMethod)
        {
            switch (orderMethod)
            {
                case DTO.OrderMethod.Delivery:
                    return Lang.Get(LangKey.ORDER_METHOD_DELIVERY);
                case DTO.OrderMethod.Pickup:
                    return Lang.Get(LangKey.ORDER_METHOD_PICKUP);
                case DTO.OrderMethod.EatIn:
                    return Lang.Get(LangKey.ORDER_METHOD_EATIN);
                case DTO.OrderMethod.TableOrder:
                    return Lang.Get(LangKey.ORDER_METHOD_TABLEORDER);
                // Any OrderMethod value not listed above lands here and comes back as null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same cases as OrderMethodToName but returns the hint text; add a new method to both
        /// switches.
        /// </summary>
        public static string OrderMethodToDescription(DTO.OrderMethod orderMethod)
        {
            // Delivery, Pickup, EatIn and TableOrder map to the _HINT keys, one to one with the
            // name keys used in OrderMethodToName.
            switch (orderMethod)
            {
                case DTO.OrderMethod.Delivery:
                    return Lang.Get(LangKey.ORDER_METHOD_DELIVERY_HINT);
                case DTO.OrderMethod.Pickup:
                    return Lang.Get(LangKey.ORDER_METHOD_PICKUP_HINT);
                case DTO.OrderMethod.EatIn:
                    return Lang.Get(LangKey.ORDER_METHOD_EATIN_HINT);
                case DTO.OrderMethod.TableOrder:
                    return Lang.Get(LangKey.ORDER_METHOD_TABLEORDER_HINT);
                default:
                    // Gives null for exactly the same values for which OrderMethodToName gives
                    // null.
                    return null;
            }
        }

        /// <summary>
        /// Brand names are returned as fixed, unlocalized text; only Unknown goes through Lang.
        /// </summary>
        public static string CreditCardTypeToString(DTO.CreditCardType creditCardType)
        {
            switch (creditCardType)
            {
                case DTO.CreditCardType.Visa:
                    return "Visa";
                case DTO.CreditCardType.MasterCard:
                    return "MasterCard";

                case DTO.CreditCardType.AmericanExpress:
                    // AmericanExpress is shown in its short form, Amex, while the other brands
                    // keep their full names.
                    return "Amex";

                case DTO.CreditCardType.Discover:
                    return "Discover";

                case DTO.CreditCardType.DinersClub:
                    return "Diners Club";

                // Unknown is a declared member and gets localized text, while a value with no case
                // at all falls to the default and gives null; callers receive the two differently.
                case DTO.CreditCardType.Unknown:
                    return Lang.Get(LangKey.UNKNOWN);
                default: return null;
            }
        }

        /// <summary>
        /// Only the three listed options have names; anything else returns null.
        /// </summary>
        public static string DeliveryOptionTypeToName(DTO.DeliveryOptionType deliveryOptionType)
        {
            switch (deliveryOptionType)
            {
                case DTO.DeliveryOptionType.MeetAtDoor:
                    return Lang.Get(LangKey.DELIVERY_OPTION_TYPE_MEET_AT_DOOR);
                case DTO.DeliveryOptionType.MeetOutside:
                    return Lang.Get(LangKey.DELIVERY_OPTION_TYPE_MEET_OUTSIDE);
                case DTO.DeliveryOptionType.LeaveAtDoor:
                    return Lang.Get(LangKey.DELIVERY_OPTION_TYPE_LEAVE_AT_DOOR);                    
                // Any other DeliveryOptionType value returns null, which the caller must handle
                // before display.
                default: return null;
            }
        }

        /// <summary>
        /// Returns a language key, not display text, so the caller must still look it up.
        /// </summary>
        public static string GetIngredientString(int ID)
        {
            // An unlisted id leaves this empty string as the result, never null.
            var result = "";
            // The switch assigns and breaks rather than returning, so every path ends at the
            // single return below.
            switch (ID)
            {
                // Ids 1 to 14 and 100 to 125 are mapped; ids in the gap, such as 15 to 99, fall
                // through to the empty result.
                case 1:
                    // For example, GetIngredientString(1) gives "ALLERGENS_CELERY", a key rather
                    // than text.
                    result = "ALLERGENS_CELERY";
                    break;
                case 2:
                    result = "ALLERGENS_CEREALS_CONT_GLUTEN";
                    break;
                case 3:
                    result = "ALLERGENS_CRUSTACEANS";
                    break;
                case 4:
                    result = "ALLERGENS_EGGS";
                    break;
                case 5:
                    result = "ALLERGENS_FISH";
                    break;
                case 6:
                    result = "ALLERGENS_LUPIN";
                    break;
                case 7:
                    result = "ALLERGENS_MILK";
                    break;
                case 8:
                    result = "ALLERGENS_MOLLUSCS";
                    break;
                case 9:
                    result = "ALLERGENS_MUSTARD";
                    break;
                case 10:
                    result = "ALLERGENS_NUTS";
                    break;
                case 11:
                    result = "ALLERGENS_PEANUTS";
                    break;
                case 12:
                    result = "ALLERGENS_SESAME_SEEDS";
                    break;
                case 13:
                    result = "ALLERGENS_SOYBEANS";
                    break;
                case 14:
                    result = "ALLERGENS_SULPHUR_DIOXIDE_SULPHITES";
                    break;
                // Ids from 100 on mix ingredients with dietary labels such as ALLERGENS_VEGAN and
                // ALLERGENS_HALAL.
                case 100:
                    result = "ALLERGENS_CHILI";
                    break;
                case 101:
                    result = "ALLERGENS_SUGAR";
                    break;
                case 102:
                    result = "ALLERGENS_MUSHROOM";
                    break;
                case 103:
                    result = "ALLERGENS_MEAT";
                    break;
                case 104:
                    // Trans fat and its free form have separate ids, 104 and 119, as do alcohol
                    // with 107 and 120 and lactose with 110 and 111.
                    result = "ALLERGENS_TRANS_FAT";
                    break;
                case 105:
                    result = "ALLERGENS_PORK";
                    break;
                case 106:
                    result = "ALLERGENS_CORN";
                    break;
                case 107:
                    result = "ALLERGENS_ALCOHOL";
                    break;
                case 108:
                    // Vegan at 108 and vegetarian at 125 are distinct ids with distinct keys.
                    result = "ALLERGENS_VEGAN";
                    break;
                case 109:
                    result = "ALLERGENS_GLUTEN_FREE";
                    break;
                case 110:
                    result = "ALLERGENS_LACTOSE";
                    break;
                case 111:
                    result = "ALLERGENS_LACTOSE_FREE";
                    break;
                case 112:
                    result = "ALLERGENS_RAW";
                    break;
                case 113:
                    result = "ALLERGENS_BANANA";
                    break;
                case 114:
                    result = "ALLERGENS_KIWI";
                    break;
                case 115:
                    result = "ALLERGENS_PEACH";
                    break;
                case 116:
                    result = "ALLERGENS_APPLE";
                    break;
                case 117:
                    result = "ALLERGENS_YEAST";
                    break;
                case 118:
                    result = "ALLERGENS_STRAWBERRY";
                    break;
                case 119:
                    result = "ALLERGENS_TRANS_FAT_FREE";
                    break;
                case 120:
                    result = "ALLERGENS_ALCOHOL_FREE";
                    break;
                case 121:
                    // Egg-free at 121 pairs with eggs at id 4 in the first block, not with an id
                    // in this block.
                    result = "ALLERGENS_EGG_FREE";
                    break;
                case 122:
                    result = "ALLERGENS_NIGHTSHADES";
                    break;
                case 123:
                    result = "ALLERGENS_CHOCOLATE";
                    break;
                case 124:
                    result = "ALLERGENS_HALAL";
                    break;
                case 125:
                    result = "ALLERGENS_VEGETARIAN";
                    break;
            }
            // An unmatched id is marked only by this empty string, never by null; 0, -1 and 126
            // all give it.
            return result;
        }
    }
}
