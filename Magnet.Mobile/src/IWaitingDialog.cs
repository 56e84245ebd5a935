/*
 * Shows a waiting indicator over a view, optionally with text.
 */
namespace Magnet.Mobile
{
    public interface IWaitingDialog
    {
        void Show(object parentView);

        void Show(object parentView, string text);

        void Hide();
    }
}
