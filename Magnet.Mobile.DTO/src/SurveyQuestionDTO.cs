/*
 * A survey question with its text, a SortOrder value for placement, and its list of answers.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
    public class SurveyQuestionDTO
    {
        public int ID { get; set; }
        public string Question { get; set; }
        public int SortOrder { get; set; }
        public List<SurveyAnswerDTO> Answers { get; set; }
    }
}
