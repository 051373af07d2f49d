/*
 * Names a hero with a side and maps the name to a picture file under the program folder: for name
 * "Hero1", ImagePath is the base directory followed by Images\Heroes\Hero1.GIF. Setting ImagePath
 * passes the given file and that path to ImageCoping.CopyImage, then notifies. Setting Name raises
 * ImagePath too, since the path is built from it.
 */
using System;
using System.Net.NetworkInformation;
using System.Xml.Serialization;


namespace TelviRo.Business.Entities
{
	public class AbstractHero : AbstractNotifyClass
	{
		protected string _name;
		protected Side _side;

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
				OnPropertyChanged("ImagePath");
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

				OnPropertyChanged("Side");
			}
		}
		
		[XmlIgnore]
		public string ImagePath
		{
			get
			{
				return GetImagePath();
			}
			set
			{
				SetImage(value.ToString());
			}
		}

		private string GetImagePath()
		{
			return string.Format("{0}Images\\Heroes\\{1}.GIF", AppDomain.CurrentDomain.BaseDirectory, _name);
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}", _name, _side);
		}

		private void SetImage(string newFileName)
		{
			ImageCoping.CopyImage(newFileName, GetImagePath());

			OnPropertyChanged("ImagePath");
		}
	} 
}
