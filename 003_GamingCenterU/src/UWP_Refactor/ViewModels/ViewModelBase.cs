using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace UWP_Refactor.ViewModels
{
    /// <summary>
    /// Base of the view-model singletons: property change notification for the bindings, a
    /// separate PropertyChangeCode signal for the views that listen to code-side changes, and the
    /// language switch every view model overrides.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event Action<object> PropertyChangeCode;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChangedCode()
        {
            PropertyChangeCode?.Invoke(this);
        }

        public virtual void ChangeLanguage(string language)
        {
        }
    }
}
