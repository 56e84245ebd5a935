/*
 * Survey link payload: the survey ID and its name.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypeSurveyDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
