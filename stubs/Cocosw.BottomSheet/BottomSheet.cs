// Stand-in for Cocosw's BottomSheet (Cocosw.BottomSheetActions): a dialog at the bottom of the screen with a title and
// a list of actions, its menu's items; a click on one closes the sheet and tells the listener which.
using Android.App;
using Android.Views;
using Android.Widget;

namespace Cocosw.BottomSheetActions
{
    public class BottomSheet : Dialog
    {
        readonly string _title;
        readonly IMenuItemOnMenuItemClickListener _listener;

        BottomSheet(Activity activity, string title, IMenuItemOnMenuItemClickListener listener) : base(activity)
        {
            _title = title;
            _listener = listener;
        }

        public IMenu Menu { get; } = new MenuBuilder();

        /// <summary>Shows the title and an action for each item of the menu.</summary>
        public new void Show()
        {
            var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            content.AddView(new TextView(Context) { Text = _title });
            for (int i = 0; i < Menu.Size(); i++)
            {
                var item = Menu.GetItem(i);
                var action = new TextView(Context) { Text = item.ToString() };
                action.Click += (s, e) =>
                {
                    Dismiss();
                    _listener?.OnMenuItemClick(item);
                };
                content.AddView(action);
            }
            SetContentView(content);
            base.Show();
        }

        public class Builder
        {
            readonly Activity _activity;
            string _title;
            IMenuItemOnMenuItemClickListener _listener;

            public Builder(Activity activity) { _activity = activity; }

            public Builder Title(string title) { _title = title; return this; }
            public Builder Listener(IMenuItemOnMenuItemClickListener listener) { _listener = listener; return this; }
            public BottomSheet Build() => new BottomSheet(_activity, _title, _listener);
        }
    }
}
