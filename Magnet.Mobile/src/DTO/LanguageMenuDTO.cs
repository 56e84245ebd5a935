/*
 * Bindable language entry with a code and display name, whose selection state notifies listeners
 * on change. Only IsSelected raises PropertyChanged; Code and Name do not, so changing them after
 * binding won't refresh a view.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Magnet.Mobile.DTO
{
    public class LanguageMenuDTO : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name.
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
                // Raises the event on every assignment, even when the value is unchanged.
                this._isSelected = value;
                OnPropertyChanged();
            }
        }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
