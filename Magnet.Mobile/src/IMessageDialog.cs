/*
 * Alert and confirmation dialogs, each with a title, message and button labels, plus optional
 * callbacks.
 */
using System;

namespace Magnet.Mobile
{
    public partial interface IMessageDialog
    {
        void Show(string title, string message, string buttonTitle);

        void Show(string title, string message, string buttonTitle, Action dismiss);

        /// <summary>
        /// When dismissNegative is left null, the negative button just closes the dialog.
        /// </summary>
        void Confirm(string title, string message, string positiveButtonTitle, string negativeButtonTitle, Action dismissPositive, Action dismissNegative = null);
    }
}
