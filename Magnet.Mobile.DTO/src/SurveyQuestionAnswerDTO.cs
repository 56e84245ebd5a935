/*
 * One chosen answer, pairing a question ID with an answer ID.
 */
namespace Magnet.Mobile.DTO
{
    public class SurveyQuestionAnswerDTO
    {
        public int QuestionID { get; set; }

        public int AnswerID { get; set; }
    }
}
