/*
 * A promotion's ID with its name and description.
 */
namespace Magnet.Mobile.DTO
{
    public class PromotionSummaryDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
