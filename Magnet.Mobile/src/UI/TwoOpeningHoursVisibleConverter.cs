namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Bound to CloseHourMid: a day with a mid-day break (set) shows its two ranges.
    /// </summary>
    public class TwoOpeningHoursVisibleConverter : NullToBoolConverter
    {
    }
}
