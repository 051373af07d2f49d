using System;
using System.Collections.ObjectModel;

namespace TelviRo.Business.Entities
{
	/// <summary>
	/// Этот класс обеспечивает необходимыми данными для работы окна
	/// заполнения об авторстве данных
	/// </summary>
	public class Authors : ObservableCollection<String>
	{
		//Для использования паттерна Singleton
		private static volatile Authors instance;
		//для потокобезопастности
		private static object syncRoot = new object();

		public static Authors Instance
		{
			get
			{
				// Double-checked locking, with volatile on the field, so that only one instance is
				// created even when threads race for first access.
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
							instance = new Authors();
					}
				}

				return instance;
			}
		}
	}
}
