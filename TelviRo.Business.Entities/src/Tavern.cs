using System;

namespace TelviRo.Business.Entities
{
	/// <summary>
	/// Класс, обозначающий сущность таверны
	/// </summary>
	public class Tavern : TavernHero, ICloneable
	{
		private Int32 _position;
		private Side _side;

		public Tavern()
			: base()
		{ }

		/// <summary>
		/// Получает или задает позицию таверны
		/// </summary>
		public Int32 Position
		{
			get { return this._position; }
			set 
			{
				this._position = value;
				OnPropertyChanged("Position");
			}
		}

		/// <summary>
		/// Получает или задает сторону Таверны
		/// </summary>
		public Side Side
		{
			get { return this._side; }
			set
			{
				this._side = value;
				OnPropertyChanged("Side");
			}
		}

		/// <summary>
		/// Представляет таверну в текстовом виде: имя и сторона через запятую
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Output example: "Name, Sentinel".
			return String.Format("{0}, {1}", base.Name, this._side.ToString());
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public Tavern Clone()
		{
			// Makes a copy of the name, position and side only. Anything else inherited from
			// TavernHero is left at its default.
			return new Tavern() { Name = this.Name, Position = this._position, Side = this._side };
		}

	}
}
