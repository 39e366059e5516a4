/*
 * Base class giving derived objects helpers to raise PropertyChanged by name.
 */
using System.ComponentModel;
using System.Reflection;

namespace Binder.ZALRONORProgramEditorTime.Common
{
    public abstract class ObservableObjectBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Drops the first four characters of the method name, so a setter named set_Status reports
        /// Status; names shorter than four characters throw.
        /// </summary>
        protected void OnPropertyChanged(MethodBase methodBase)
        {
            OnPropertyChanged(methodBase.Name.Substring(4));
        }
    }
}
