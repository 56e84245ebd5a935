/*
 * A survey with a name, a description, decimal reward points and a list of questions, each of
 * which holds its own answers.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
    public class SurveyDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal RewardPoints { get; set; }
        public List<SurveyQuestionDTO> Questions { get; set; }
    }
}
