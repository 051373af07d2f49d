/*
 * Base for change notification: OnPropertyChanged raises PropertyChanged with the given name, and
 * does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace TelviRo.Business.Entities
{
	public abstract class AbstractNotifyClass : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
	} 
}
