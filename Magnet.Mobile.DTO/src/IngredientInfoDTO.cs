/*
 * An ingredient's numeric ID and its name.
 */
namespace Magnet.Mobile.DTO
{
    public class IngredientInfoDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
