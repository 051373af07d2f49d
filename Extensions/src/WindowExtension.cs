namespace Extensions
{
	using System.Linq;
	using System.Windows;

	/// <summary>Wpf extension methods of window</summary>
	public static class WindowExtension
	{
		/// <summary>Set location of window</summary>
		/// <param name="window">Проверенное на существование окно</param>
		/// <param name="point">Координаты</param>
		public static void SetLocation(this Window window, Point point)
		{
			// A point past the primary screen's right edge moves the window to the left edge;
			// negative values are kept.
			if (point.X > SystemParameters.PrimaryScreenWidth) window.Left = 0;
			else window.Left = point.X;

			if (point.Y > SystemParameters.PrimaryScreenHeight) window.Top = 0;
			else window.Top = point.Y;
		}

		/// <summary>Set size of window</summary>
		/// <param name="window">Проверенное на существование окно</param>
		/// <param name="size">Размеры</param>
		public static void SetSize(this Window window, Size size)
		{
			window.Width = size.Width;
			window.Height = size.Height;
		}

		/// <summary>Set owner of window</summary>
		/// <param name="window">Проверенное на существование окно</param>
		public static void SetOwner(this Window window)
		{
			// Single throws unless exactly one window of this application is active, so call this
			// while one of the application's own windows has focus.
			window.Owner = Application.Current.Windows.Cast<Window>().Single(w => w.IsActive);
		}

		/// <summary>По центру основного окна</summary>
		/// <param name="window">setting window</param>
		public static void SetLocationCenterOwner(this Window window)
		{
			// Without an owner the position stays unchanged.
			if (window.Owner != null)
			{
				// Puts this window's top-left corner, not its centre, at the owner's centre; owner
				// Left 100 and Width 800 give Left 500.
				window.Left = window.Owner.Left + (window.Owner.Width / 2);
				window.Top = window.Owner.Top + (window.Owner.Height / 2);
			}
		}
	}
}
