/*
 * Ingredient and dietary markers in two numbered ranges: 1 to 14 in the EU region and 100 to 125
 * in the second region.
 */
namespace Magnet.Mobile.DTO
{
    public enum IngredientInfoEnum
    {
        #region Eu categories

        Celery = 1,
        CerealsContainingGluten = 2,
        Crustaceans = 3,
        Eggs = 4,
        Fish = 5,
        Lupin = 6,
        Milk = 7,
        Molluscs = 8,
        Mustard = 9,
        Nuts = 10,
        Peanuts = 11,
        SesameSeeds = 12,
        Soybeans = 13,
        SulphurDioxideAndSulphites = 14,

        #endregion

        #region IDible categories

        /// <summary>
        /// The second range starts at 100, so no member uses the values 15 to 99.
        /// </summary>
        Chili = 100,
        Sugar = 101,
        Mushroom = 102,
        Meat = 103,
        TransFat = 104,
        Pork = 105,
        Corn = 106,
        Alcohol = 107,
        /// <summary>
        /// This range mixes ingredients with diet labels. It holds opposing pairs, such as TransFat
        /// and TransFatFree, Lactose and LactoseFree, and Alcohol and AlcoholFree, as separate
        /// members.
        /// </summary>
        Vegan = 108,
        GlutenFree = 109,
        Lactose = 110,
        LactoseFree = 111,
        Raw = 112,
        Banana = 113,
        Kiwi = 114,
        Peach = 115,
        Apple = 116,
        Yeast = 117,
        Strawberry = 118,
        TransFatFree = 119,
        AlcoholFree = 120,
        EggFree = 121,
        Nightshades = 122,
        Chocolate = 123,
        Halal = 124,
        Vegetarian = 125

        #endregion
    }
}
