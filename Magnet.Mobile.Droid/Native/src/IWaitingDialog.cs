using System;

namespace Magnet.Mobile
{
    /// <summary>
    /// Custom interface for waitingdialog.
    /// </summary>
	public interface IWaitingDialog
	{
		/// <summary>
		/// Show the specified parentView.
		/// </summary>
		/// <param name="parentView">Parent view.</param>
		void Show(Object parentView);

		/// <summary>
		/// Show the specified parentView textField.
		/// </summary>
		/// <param name="parentView">Parent view.</param>
		/// <param name="text">Text.</param>
		void Show(Object parentView, string text);

		/// <summary>
		/// Hide this instance.
		/// </summary>
		void Hide();
	}
}
