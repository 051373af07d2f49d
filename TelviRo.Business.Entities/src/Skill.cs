/*
 * A skill with a name and a level string, each change notified; Hero rewrites Level with the
 * skill's 1-based place in the current build, and ToString returns the name.
 */
namespace TelviRo.Business.Entities
{
	public class Skill : AbstractNotifyClass
	{
		private string _skillName;
		private string _skillLevel;

		public Skill()
		{
			
		}

		public string Name
		{
			get
			{
				return _skillName;
			}
			set
			{
				_skillName = value;

				OnPropertyChanged("Name");
			}
		}

		public string Level
		{
			get
			{
				return _skillLevel;
			}
			set
			{
				_skillLevel = value;

				OnPropertyChanged("Level");
			}
		}

		public override string ToString()
		{
			return _skillName;
		}
	}
}
