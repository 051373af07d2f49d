/*
 * A tavern with a side and a position, each change notified; TavernsCollection sorts a side's
 * taverns by Position, and ToString prints "name, side".
 */
using System.Xml.Serialization;

namespace BusinessLayer
{
	public class Tavern : TavernHero
	{
		private int _position;
		private Side _side;
		
		public int Position
		{
			get
			{
				return _position;
			}
			set
			{
				_position = value;

				NotifyPropertyChanged("Position");
			}
		}

		public Side Side
		{
			get
			{
				return _side;
			}
			set
			{
				_side = value;

				NotifyPropertyChanged("Side");
			}
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}", _name, _side.ToString());
		}
	}
}
