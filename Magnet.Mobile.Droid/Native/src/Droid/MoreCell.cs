/*
 * Holds the icon and title views of one More menu row so the adapter can fill them through
 * UpdateData.
 */
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
	public class MoreCell
	{
		private ImageView _iconImageView;

		private TextView _titleTextView;

        public View View { get; set; }

        public MoreCell(View view)
        {
            View = view;
			_iconImageView = View.FindViewById<ImageView>(Resource.Id.MoreCellIconImageView);
			_titleTextView = View.FindViewById<TextView>(Resource.Id.MoreCellTitleTextView);
        }

		/// <summary>
		/// The icon is set from a drawable resource ID.
		/// </summary>
		public void UpdateData(int imageResId, string title)
		{
			_iconImageView.SetImageResource(imageResId);
			_titleTextView.Text = title;
		}
	}
}
