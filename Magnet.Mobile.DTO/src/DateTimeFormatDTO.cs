namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// .NET date and time patterns of the company's culture, e.g. "M/d/yyyy" and "h:mm tt".
    /// </summary>
    public class DateTimeFormatDTO
    {
        public string ShortDateFormat { get; set; }
        public string LongDateFormat { get; set; }
        public string ShortTimeFormat { get; set; }
        public string LongTimeFormat { get; set; }
    }
}
