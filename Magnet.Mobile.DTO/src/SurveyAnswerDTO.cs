namespace Magnet.Mobile.DTO
{
    public class SurveyAnswerDTO
    {
        public int ID { get; set; }
        public string Answer { get; set; }
        /// <summary>
        /// Set by the app when the customer picks this answer; not sent by the server.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
