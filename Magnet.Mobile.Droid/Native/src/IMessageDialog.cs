using System;

namespace Magnet.Mobile
{
    /// <summary>
    /// A custom messagebox. Used by Android.
    /// </summary>
    public partial interface IMessageDialog
    {
		/// <summary>
		///Show message dialog.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="title">Title</param>
		/// <param name="message">Message.</param>
		/// <param name="buttonTitle">Button title to display.</param>
		void Show(Object parent, string title, string message, string buttonTitle);

		/// <summary>
		/// Show the specified parent, title, message, buttonTitle and dismiss.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		/// <param name="buttonTitle">Button title.</param>
		/// <param name="dismiss">Dismiss.</param>
		void Show(Object parent, string title, string message, string buttonTitle, Action dismiss);

		/// <summary>
		///Show confirm message dialog.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		/// <param name="positiveButtonTitle">Positive button title.</param>
		/// <param name="negativeButtonTitle">Negative button title.</param>
		/// <param name="dismissPositive">Dismiss positive.</param>
		/// <param name="dismissNegative">Dismiss negative.</param>
		void Confirm(Object parent, string title, string message, string positiveButtonTitle, string negativeButtonTitle, Action dismissPositive, Action dismissNegative);
	}
}
