/*
 * Bindable option value with an ID, name and price, where selection changes raise PropertyChanged.
 * Only IsSelected notifies, so updating Name or Price after binding won't update a view.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Magnet.Mobile.DTO
{
    public class OptionValueListViewItemDTO : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With CallerMemberName, calls from a setter pass that property's name automatically.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Notifies on every set, including setting the same value again.
                this._isSelected = value;
                OnPropertyChanged();
            }
        }

        public int ID { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }
    }
}
