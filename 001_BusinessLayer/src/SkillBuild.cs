using System.Collections.ObjectModel;

namespace BusinessLayer
{
	/// <summary>
	/// Skills is the same collection instance as _collection, not a copy.
	/// </summary>
	public class SkillBuild : AbstractBuild<Skill>
	{
		public ObservableCollection<Skill> Skills
		{
			get
			{
				return _collection;
			}
		}
	}
}
