/*
 * Declares list or grid layout choices, navigation targets and delegate signatures for option
 * checkbox changes and table row button, delete and select events.
 */
namespace Magnet.Mobile.Droid
{
    public enum CategoryListType
    {
        List = 1,
        Grid = 2,
    }
    public delegate void MultiSelectOptionCellCheckedHandler(object sender, bool isChecked, int optionValueID);
    /// <summary>
    /// Values are implicit, so Order is 0, unlike the numbered layout enums here.
    /// </summary>
    public enum NavigateScreen
    {
        Order,
        Contact,
        Reservation,
        Feedback,
    }
    public enum ProductListType : int
    {
        List = 1,
        Grid = 2,
    }
    public delegate void TableRowButtonClickedHandler(object sender, int tag, object data);
    public delegate void TableRowDeletedHandler(object sender, int rowIndex, object data);
    public delegate void TableRowSelectedHandler(object sender, int rowIndex, object data);

}
