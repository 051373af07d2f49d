/*
 * Turns the print settings into a list of page records at construction, and again when PageSize is
 * set, then draws any one page on request into a DrawingVisual. Each record gives an item build,
 * the first row to draw and an optional skill build. Every page repeats the same header (hero
 * picture, name, author, logo) and footer (rule, page number, print time). Item rows sit on the
 * left and the skill list at a fixed column to the right.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TelviRo.Business.Entities;

namespace TelviRo.UI.WPFClient
{
	/// <summary>
	/// Lays out the hero's item builds chosen for printing, each over as many pages as it needs.
	/// The skill builds chosen appear beside them, one on the first page of each item build.
	/// </summary>
	public class HeroPaginator : DocumentPaginator
	{
		private Hero _hero;
		private HeroPrintingSettings _heroPrintingSettings;
		private List<HeroPage> _pages;
		private Typeface _typeface;
		private Size _pageSize;
		private double _fontSize;
		private double _margin;
		private int _rowsPerPage;
		private int _pageCount;

		/// <summary>
		/// An A4 page at 96 dpi in Arial.
		/// </summary>
		public HeroPaginator(HeroPrintingSettings heroPrintingSettings)
			: this(heroPrintingSettings, new Typeface("Arial"), 18, 20, new Size(793.7, 1122.5))
		{
		}

		public HeroPaginator(HeroPrintingSettings heroPrintingSettings, Typeface typeface, double fontSize, double margin, Size pageSize)
		{
			_heroPrintingSettings = heroPrintingSettings;
			_hero = heroPrintingSettings.Hero;
			_typeface = typeface;
			_fontSize = 18;
			_margin = 20;

			_pageSize = pageSize;

			// Pages are computed here, so PageCount is right as soon as the object exists.
			PaginateData();
		}
		
		#region DocumentPaginator


		public override bool IsPageCountValid
		{
			get
			{
				return true;
			}
		}

		public override int PageCount
		{
			get
			{
				return _pageCount;
			}
		}

		public override Size PageSize
		{
			get
			{
				return _pageSize;
			}
			set
			{
				// The page records are rebuilt; the drawing positions in GetPage use the new size.
				_pageSize = value;
				PaginateData();
			}
		}

		public override IDocumentPaginatorSource Source
		{
			get
			{
				return null;
			}
		}

		public override DocumentPage GetPage(int pageNumber)
		{
			DrawingVisual drawingVisual = new DrawingVisual();
			// pageNumber is zero-based; a value outside 0 to PageCount - 1 throws from the list
			// indexer.
			HeroPage page = _pages[pageNumber];
			// A page made only for a surplus skill build has no item build and draws an empty item
			// list.
			IList<ItemHero> items = page.ItemBuild != null ? page.ItemBuild.Items : (IList<ItemHero>)new List<ItemHero>();

			using (DrawingContext drawingContext = drawingVisual.RenderOpen())
			{
				Point point = new Point(_margin, _margin);

				#region page framing
				// Drawn with a transparent pen, so these lines leave no mark.
				drawingContext.DrawLine(new Pen(System.Windows.Media.Brushes.Transparent, 1), point, new Point(_pageSize.Width + _margin, _margin));
				drawingContext.DrawLine(new Pen(System.Windows.Media.Brushes.Transparent, 1), point, new Point(_margin, _pageSize.Height + _margin));
				#endregion

				#region hero image
				BitmapImage bitmapImage = GetImage(_hero.ImagePath);

				drawingContext.DrawImage(bitmapImage, new Rect(point, new Size(50, 50)));
				#endregion

				#region hero name
				// The name starts 10 units to the right of the 50-unit picture, and the author
				// goes just below the name.
				point.X = _margin + 60;

				FormattedText formattedText = GetFormattedText(_hero.Name, 22);

				drawingContext.DrawText(formattedText, point);
				#endregion

				#region hero author
				point.Y += formattedText.Height;

				formattedText = GetFormattedText(string.Format("Author: {0}", _hero.Author));

				drawingContext.DrawText(formattedText, point);
				#endregion

				#region telviro logo
				// The logo's 98-wide box starts 100 units in from the right margin, so it ends 2
				// units inside it.
				point.X = _pageSize.Width - _margin - 100;
				point.Y = _margin;

				drawingContext.DrawImage(new BitmapImage(new Uri(ApplicationPaths.TelviRoLogo)), new Rect(point, new Size(98, 50)));
				#endregion

				#region item build

				#region item build header
				formattedText = GetFormattedText(string.Format("Item Build: {0}", page.ItemBuild != null ? page.ItemBuild.Name : ""), 22);

				point.X = _margin;
				point.Y = _margin + 60;

				drawingContext.DrawText(formattedText, point);

				point.Y = point.Y + formattedText.Height;

				drawingContext.DrawLine(new Pen(System.Windows.Media.Brushes.Black, 2), point, new Point(_margin + formattedText.Width, point.Y));

				point.Y = point.Y + 10;
				#endregion

				#region item build
				// A page covers 23 rows of its build from its first row. For example, the second page
				// of a build shows its items 23 to 45.
				int firstRow = page.FirstRow + 1;
				// lastRow is exclusive, and the loop breaks at the end of the build: for 50 items,
				// the third page starts at index 46 and draws 46 to 49.
				int lastRow = page.FirstRow + _rowsPerPage;

				for (int i = firstRow - 1; i < lastRow; i++)
				{
					if (i >= items.Count)
					{
						break;
					}

					point.X = _margin;

					double tmpPointY = point.Y;

					drawingContext.DrawImage(GetImage(items[i].ImagePath), new Rect(point, new Size(35, 35)));

					// The name sits 60 right and 5 down from the 35-unit picture; y is then reset
					// so every row is 40 units tall whatever the text height.
					point.Y += 5;
					point.X += 60;

					formattedText = GetFormattedText(items[i].Name);

					drawingContext.DrawText(formattedText, point);

					point.Y = tmpPointY;
					point.Y += 40;
				}
				#endregion

				#endregion

				#region skill build

				if (page.SkillBuild != null)
				{
					#region skill build header
					formattedText = GetFormattedText(string.Format("Skill Build: {0}", page.SkillBuild.Name), 22); ;

					point.Y = _margin + 60;
					// The skill column starts 453 units right of the margin, level with the item
					// header.
					point.X = _margin + 453;

					drawingContext.DrawText(formattedText, point);

					point.Y = point.Y + formattedText.Height;

					drawingContext.DrawLine(new Pen(System.Windows.Media.Brushes.Black, 2), point, new Point(point.X + formattedText.Width, point.Y));

					point.Y = point.Y + 5;
					#endregion

					#region skill build
					// Lists at most MaxNumberOfSkills skills, fewer when the build is shorter,
					// numbered by position rather than by Skill.Level.
					for (int i = 0; i < _hero.MaxNumberOfSkills; i++)
					{
						if (i >= page.SkillBuild.Skills.Count)
						{
							break;
						}

						formattedText = GetFormattedText(string.Format("{0}. {1}", i + 1, page.SkillBuild.Skills[i].Name));

						drawingContext.DrawText(formattedText, point);

						point.Y += formattedText.Height;
					}
					#endregion
				} 
				#endregion

				#region footer framing
				point.X = _margin;
				point.Y = _pageSize.Height - 40;

				drawingContext.DrawLine(new Pen(System.Windows.Media.Brushes.Black, 2), point, new Point(_pageSize.Width - _margin, point.Y));
				#endregion

				#region page number
				point.Y = _pageSize.Height - 35;

				formattedText = GetFormattedText(string.Format("page {0} of {1}", pageNumber + 1, _pageCount));

				drawingContext.DrawText(formattedText, point);
				#endregion

				#region print time
				// Taken when the page is drawn and formatted in the current culture, so pages
				// rendered at different moments can show different times.
				formattedText = GetFormattedText(string.Format("printed at " + DateTime.Now.ToString()));

				point.X = _pageSize.Width - formattedText.Width - _margin;

				drawingContext.DrawText(formattedText, point);
				#endregion
			}

			return new DocumentPage(drawingVisual);
		}

		#endregion

		private void PaginateData()
		{
			// 23 item rows per page. For example, a build of 50 items gives ceil(50/23) = 3 pages,
			// and a build with no items still gets one page. The k-th skill build chosen goes on
			// the first page of the k-th item build chosen, or on a page of its own.
			_rowsPerPage = 24;
			_rowsPerPage--;
			// Only builds marked Print are kept, in settings order; the b-th item build pairs with
			// the b-th skill build.
			var itemBuilds = _heroPrintingSettings.ItemBuilds.Where(b => b.Print).Select(b => b.Build).ToList();
			var skillBuilds = _heroPrintingSettings.SkillBuilds.Where(b => b.Print).Select(b => b.Build).ToList();
			_pages = new List<HeroPage>();
			// Example: one item build of 50 items and two skill builds give 3 pages for the item
			// build, the first with skill build 1, then a fourth page with no items and skill
			// build 2. With nothing marked for print there are no pages.
			for (int b = 0; b < Math.Max(itemBuilds.Count, skillBuilds.Count); b++)
			{
				ItemBuild itemBuild = b < itemBuilds.Count ? itemBuilds[b] : null;
				int itemPages = itemBuild == null ? 1 : Math.Max(1, (int)Math.Ceiling(((double)itemBuild.Items.Count) / _rowsPerPage));
				for (int p = 0; p < itemPages; p++)
				{
					_pages.Add(new HeroPage { ItemBuild = itemBuild, FirstRow = p * _rowsPerPage, SkillBuild = (p == 0 && b < skillBuilds.Count) ? skillBuilds[b] : null });
				}
			}
			_pageCount = _pages.Count;
		}

		/// <summary>
		/// A missing picture file prints as the question mark.
		/// </summary>
		private BitmapImage GetImage(string imagePath)
		{
			return new BitmapImage(new Uri(File.Exists(imagePath) ? imagePath : ApplicationPaths.QuestionMark));
		}

		/// <summary>
		/// One page record: FirstRow is the zero-based index of the first item row on the page.
		/// </summary>
		private class HeroPage
		{
			public ItemBuild ItemBuild;
			public int FirstRow;
			public SkillBuild SkillBuild;
		}

		private FormattedText GetFormattedText(string text)
		{
			// Body text uses _fontSize cut to an int, and headers pass 22; all text is black,
			// left-to-right, in the current culture.
			return GetFormattedText(text, _typeface, (int)_fontSize);
		}

		private FormattedText GetFormattedText(string text, int size)
		{
			return GetFormattedText(text, _typeface, size);
		}

		private FormattedText GetFormattedText(string text, Typeface typeface, int size)
		{
			return new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, size, System.Windows.Media.Brushes.Black);
		}
	}
}
