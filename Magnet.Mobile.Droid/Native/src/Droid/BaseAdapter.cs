using Android.App;

namespace Magnet.Mobile.Droid
{
	/// <summary>
	/// The base of the screens' list adapters. A screen hands a row's click to RowButtonClick; the
	/// adapter overrides it to raise TableRowSelected with the row's index and its data.
	/// </summary>
	public abstract class BaseAdapter : Android.Widget.BaseAdapter
	{
		public event TableRowSelectedHandler TableRowSelected;

		protected BaseAdapter(Activity activity)
		{
		}

		public virtual void RowButtonClick(int position)
		{
		}

		protected void OnTableRowSelected(int rowIndex, object data)
		{
			TableRowSelected?.Invoke(this, rowIndex, data);
		}
	}
}
