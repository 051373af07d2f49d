/*
 * Base for items: subclasses supply the name, URL and costs, while this class builds the picture
 * path Images\Items\{name}.gif under the program folder from the protected name field and copies a
 * new picture there when ImagePath is set. ToString returns the same field.
 */
using System;
using System.Xml.Serialization;

namespace TelviRo.Business.Entities
{
	public abstract class AbstractItem : AbstractNotifyClass
	{
		protected string name;
		protected bool costSpecified;
		protected bool recipeCostSpecified;
		protected bool urlSpecified;


		public abstract string Name { get; set; }

		public abstract string Url { get; set; }
		
		[XmlIgnore]
		public abstract int TotalCost { get; }

		public abstract int Cost { get; set; }

		public abstract int RecipeCost { get; set; }

		/// <summary>
		/// Read-only flags following the XmlSerializer Specified convention, so Url, Cost and
		/// RecipeCost are written only when their flag is true; subclasses set the fields.
		/// </summary>
		[XmlIgnore]
		public bool UrlSpecified
		{
			get
			{
				return urlSpecified;
			}
		}

		[XmlIgnore]
		public bool CostSpecified
		{
			get
			{
				return costSpecified;
			}
		}

		[XmlIgnore]
		public bool RecipeCostSpecified
		{
			get
			{
				return recipeCostSpecified;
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


		public override string ToString()
		{
			return string.Format("{0}", name);
		}

		private string GetImagePath()
		{
			return string.Format("{0}Images\\Items\\{1}.gif", AppDomain.CurrentDomain.BaseDirectory, name);
		}

		private void SetImage(string newFileName)
		{
			ImageCoping.CopyImage(newFileName, GetImagePath());

			OnPropertyChanged("ImagePath");
		}
	}
}
