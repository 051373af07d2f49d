/*
 * A name-only entity whose name changes are notified and whose ToString is the name; Tavern adds
 * side and position.
 */
namespace TelviRo.Business.Entities
{
	public class TavernHero : AbstractNotifyClass
	{
		protected string _name;

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;

				OnPropertyChanged("Name");
			}
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
