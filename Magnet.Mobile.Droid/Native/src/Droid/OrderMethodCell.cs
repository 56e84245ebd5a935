/*
 * Holds an order method row view and sets its title and subtitle text views, which it finds by
 * resource name. The view's context must be an Activity for the lookup cast.
 */
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Net;

namespace Magnet.Mobile.Droid
{
    public class OrderMethodCell
    {
        private ImageView imgBackground;
        public View View {get; set;}
        private TextView _titleTextView;
        /// <summary>
        /// Write-only; each setter puts the text straight onto the found view.
        /// </summary>
        public string Title {set {
                _titleTextView.Text = value;
            }
        }
        private TextView _subTitleTextView;
        public string Subtitle {set {
                _subTitleTextView.Text = value;
            }
        }

        public OrderMethodCell(View view) {
            View = view;

            _titleTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "OrderMethodCellTitleTextView"));

            _subTitleTextView = View.FindViewById<TextView>(ViewExtension.GetId((Activity)view.Context, "OrderMethodCellSubtitleTextView"));
        }
    }
}
