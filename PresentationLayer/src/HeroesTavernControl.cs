/*
 * Builds a tavern panel for one side, with a button per hero in each of that side's taverns.
 * Clicking a button raises ButtonHeroClicked with the hero stored in the button's Tag.
 * InitializeComponent must run first, because the style resource, the per-tavern grids and the
 * background image are all found in the loaded XAML.
 */
namespace PresentationLayer
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using BusinessLayer;

    using Extensions;

    using LogicLayer;
    using System.IO;
    using System.Windows.Media.Imaging;
    using PathsLib;
    using DataAccessLayer;

    /// <summary>
    /// Interaction logic for HeroesTavernControl.xaml
    /// </summary>
    public partial class HeroesTavernControl : UserControl
    {
        /// <summary>
        /// Shared style applied to every generated hero button; it is looked up once in the
        /// constructor.
        /// </summary>
        private Style _buttonItemStyle;

        // Custom Event
        public event ButtonHeroClickedHandler ButtonHeroClicked;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public HeroesTavernControl(Side side)
        {
            InitializeComponent();

            _buttonItemStyle = (Style)FindResource("ButtonHeroStyle");

            FillUniformGrids(side);
            SetBackground(side);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tavern i fills the grid named uniformGrid{i}, so the XAML must declare a grid for every
        /// tavern index, starting at uniformGrid0. Heroes join a tavern by matching TavernHero.Name
        /// and are ordered by Position. For example, with three taverns, heroes at positions 2, 1
        /// and 3 in the second tavern go into uniformGrid1 in the order 1, 2, 3.
        /// </summary>
        private void FillUniformGrids(Side side)
        {
            var taverns = LogicLayer.TavernsCollectionLogic.Load().GetTavernsBySide(side).Select(t => t.Name).ToArray();
            var heroes = LogicLayer.HeroesCollectionLogic.Load().GetHeroesBySide(side);

            for (int i = 0; i < taverns.Length; i++)
            {
                var uniformGrid = (UniformGrid)FindName(string.Format("uniformGrid{0}", i));
                var heroesSelected = heroes.Where(h => h.TavernHero.Name == taverns[i]).OrderBy(h => h.Position);

                foreach (var hero in heroesSelected)
                {
                    Button newBtn = new Button();
                    newBtn.Style = _buttonItemStyle;
                    newBtn.Width = 60;
                    newBtn.Height = 60;
                    // The hero is kept here and cast back in buttonHero_Click.
                    newBtn.Tag = hero;
                    newBtn.Click += new RoutedEventHandler(buttonHero_Click);

                    // Set image of the button
                    if (File.Exists(hero.ImagePath))
                    {
                        newBtn.Content = new System.Windows.Controls.Image
                        {
                            Source = new BitmapImage(new Uri(hero.ImagePath)),
                        };
                    }
                    else
                    {
                        // A missing hero image falls back to the shared question-mark picture, so
                        // every button shows something.
                        newBtn.Content = new System.Windows.Controls.Image
                        {
                            Source = new BitmapImage(new Uri(Paths.QuestionMark)),
                        };
                    }

                    uniformGrid.Children.Add(newBtn);
                }
            }
        }

        private void buttonHero_Click(object sender, RoutedEventArgs e)
        {
            OnButtonHeroClicked(new ButtonHeroClickedEventArgs((HeroTavern)(sender as Button).Tag));
        }

        private void OnButtonHeroClicked(ButtonHeroClickedEventArgs e)
        {
            // Without a subscriber the click is simply dropped.
            if (ButtonHeroClicked != null)
            {
                ButtonHeroClicked(this, e);
            }
        }

        private void SetBackground(Side side)
        {
            // Path is the application base directory plus Images\Taverns Background\, followed by
            // the side's text and .png. When that file does not exist, the background set in the
            // XAML stays.
            string path = string.Format("{0}Images\\Taverns Background\\{1}.png", AppDomain.CurrentDomain.BaseDirectory, side);

            if (File.Exists(path))
            {
                var image = (System.Windows.Controls.Image)FindName("ImageBackground");
                image.Source = new BitmapImage(new Uri(path));
            }
        }

        #endregion
    }
}
