using System;
using System.Xml.Serialization;

namespace BusinessLayer
{
	/// <summary>
	/// Shared base for catalog items and hero build items. The Specified flags decide which cost
	/// and url values are written to XML.
	/// </summary>
	public abstract class AbstractItem : AbstractNotifyClass
	{
		protected string _itemName;
		protected bool _costSpecified;
		protected bool _recipeCostSpecified;
		protected bool _urlSpecified;


		public abstract string Name { get; set; }

		public abstract string Url { get; set; }
		
		[XmlIgnore]
		public abstract int TotalCost { get; }

		public abstract int Cost { get; set; }

		public abstract int RecipeCost { get; set; }

		/// <summary>
		/// XmlSerializer's Specified pattern: when this is false, Url is left out of the XML.
		/// </summary>
		[XmlIgnore]
		public bool UrlSpecified
		{
			get
			{
				return _urlSpecified;
			}
		}

		[XmlIgnore]
		public bool CostSpecified
		{
			get
			{
				return _costSpecified;
			}
		}

		[XmlIgnore]
		public bool RecipeCostSpecified
		{
			get
			{
				return _recipeCostSpecified;
			}
		}

		[XmlIgnore]
		public string ImagePath
		{
			get
			{
				return GetImagePath();
			}
			// Copies the chosen file to the path built from the current name.
			set
			{
				SetImage(value.ToString());
			}
		}


		public override string ToString()
		{
			return string.Format("{0}", _itemName);
		}

		/// <summary>
		/// The path depends on the name, so renaming an item changes which image is shown.
		/// </summary>
		private string GetImagePath()
		{
			return string.Format("{0}Images\\Items\\{1}.gif", AppDomain.CurrentDomain.BaseDirectory, _itemName);
		}

		private void SetImage(string newFileName)
		{
			ImageCoping.CopyImage(newFileName, GetImagePath());

			NotifyPropertyChanged("ImagePath");
		}
	}
}
