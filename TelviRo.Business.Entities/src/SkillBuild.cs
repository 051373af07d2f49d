using System.Collections.ObjectModel;

namespace TelviRo.Business.Entities
{
	/// <summary>
	/// Skills is the same collection instance as collection, not a copy.
	/// </summary>
	public class SkillBuild : AbstractBuild<Skill>
	{
		public ObservableCollection<Skill> Skills
		{
			get
			{
				return collection;
			}
		}
	}
}
