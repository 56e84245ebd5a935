using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Ingredient chip text: the localized ALLERGENS_ text of a known ingredient ID, else the
    /// name the server sent.
    /// </summary>
    public class IngredientInfoLocalizationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var ingredientInfo = value as IngredientInfoDTO;
            if (ingredientInfo == null)
            {
                return null;
            }

            LangKey langKey;
            if (Enum.TryParse(EnumHelper.GetIngredientString(ingredientInfo.ID), out langKey))
            {
                return Lang.Get(langKey);
            }

            return ingredientInfo.Name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
