/*
 * Supplies a fixed list of party sizes, one to ten, to a list view and reports a tapped size
 * through the base adapter's row-selected event.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Java.Lang;
using Magnet.Mobile.Helpers;

namespace Magnet.Mobile.Droid
{
    public class NumberOfPeopleAdapter : BaseAdapter
    {
        private List<byte> _numberOfPeople;
        private Activity _activity;

        public NumberOfPeopleAdapter(Activity activity)
            : base(activity)
        {
            _activity = activity;
            _numberOfPeople = new List<byte>();
            // Position p holds p + 1; for example, position 3 is 4 people.
            for (byte i = 1; i <= 10; i++)
            {
                _numberOfPeople.Add(i);
            }
        }

        public override Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _numberOfPeople[position];
            // A recycled row is reused and only its text is rewritten.
            var cell = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.number_of_people_cell, parent, false);
            var numberOfPeopleCell = new NumberOfPeopleCell(cell)
            {
                NumberOfPeople = string.Format(Lang.Get(LangKey.NUMBER_OF_PEOPLE_FORMAT), item)
            };
            return numberOfPeopleCell.View;
        }

        public override int Count { get { return _numberOfPeople.Count; } }

        public override void RowButtonClick(int position)
        {
            var item = _numberOfPeople[position];
            // The byte value, not the position, is passed as data; NumberOfPeopleScreen casts it
            // back to byte.
            OnTableRowSelected(position, item);
        }
    }
}
