using System.Net.NetworkInformation;
using System.Collections.ObjectModel;

namespace TelviRo.Business.Entities
{
	/// <summary>
	/// Shared base for named builds. Each subclass exposes collection under its own property name.
	/// </summary>
	public abstract class AbstractBuild<T> : AbstractNotifyClass
	{
		protected string _name;
		protected string _oldName;
		protected string _comment;
		protected ObservableCollection<T> collection = new ObservableCollection<T>();


		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				// Keeps the previous name so that RestoreOldName can undo exactly one rename.
				_oldName = _name;
				_name = value;

				OnPropertyChanged("Name");
			}
		}

		public string Comment
		{
			get
			{
				return _comment;
			}
			set
			{
				_comment = value;

				OnPropertyChanged("Comment");
			}
		}

		/// <summary>
		/// Does not update _oldName, so calling this twice gives the same result.
		/// </summary>
		public void RestoreOldName()
		{
			_name = _oldName;

			OnPropertyChanged("Name");
		}
	} 
}
