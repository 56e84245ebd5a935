/*
 * Result of finishing a survey: the points earned, held as a decimal.
 */
namespace Magnet.Mobile.DTO
{
    public class SurveyCompletedDTO
    {
        public decimal EarnedPoints { get; set; }
    }
}
