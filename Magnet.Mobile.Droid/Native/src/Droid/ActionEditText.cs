/*
 * An EditText whose keyboard shows an action key such as Search instead of a plain Enter key, and
 * which swallows the Enter key so it never adds a line break.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
	public class ActionEditText : EditText
	{
		#region Constructors

		public ActionEditText(Context context) : base(context)
		{
		}

		public ActionEditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ActionEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		#endregion

		#region Public Methods

		public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
		{
			// The base call fills outAttrs first, so the flag is cleared afterwards; clearing it
			// before the call would let the base put it back.
			IInputConnection returnValue = base.OnCreateInputConnection(outAttrs);
			outAttrs.ImeOptions &= ~(ImeFlags.NoEnterAction);

			return returnValue;
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// Returning true marks the Enter key as handled, so the base never inserts a newline.
			if (keyCode == Keycode.Enter)
			{
				return true;
			}

			return base.OnKeyDown(keyCode, e);
		}

		#endregion
	}
}
