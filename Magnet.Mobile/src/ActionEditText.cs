/*
 * Makes Enter on this EditText act as an editor action rather than insert a newline. The input
 * connection shows the Enter action, and the key-down for Enter is consumed.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Magnet.Mobile
{
    public class ActionEditText : EditText
    {
        public ActionEditText(Context context) : base(context)
        {
        }

        public ActionEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ActionEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
        {
            IInputConnection connection = base.OnCreateInputConnection(outAttrs);
            // The base method may set NoEnterAction for multi-line input. Clearing it lets the
            // soft keyboard show and send the action key.
            outAttrs.ImeOptions &= ~ImeFlags.NoEnterAction;
            return connection;
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Consuming the key-down stops the base EditText from inserting a line break.
            if (keyCode == Keycode.Enter)
                return true;

            return base.OnKeyDown(keyCode, e);
        }
    }
}
