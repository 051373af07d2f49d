/*
 * Builds a side-specific tavern board of hero buttons and the matching logo from the shared tavern
 * and hero collections, rebuilding both whenever SelectedSide changes. FillUniformGrids pairs the
 * N-th tavern of the side with the XAML elements named uniformGrid{N} and textBlock{N}, and puts
 * that tavern's heroes into the grid in Position order. Each hero button runs the command attached
 * through CommandProperties.CommandProperty with the hero's name, then raises SelectedHeroChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Linq;
using TelviRo.Business.Components;
using TelviRo.Business.Entities;
using System.IO;
using System.Windows.Media.Imaging;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Interaction logic for HeroesTavernControl.xaml
    /// </summary>
    public partial class HeroesTavernControl : UserControl
    {
        #region Properties

        #region dependecy properties

     
        /// <summary>
        /// Registered with no default value, so SelectedSide starts at default(Side), and that is
        /// the side the constructor draws.
        /// </summary>
        public static readonly DependencyProperty SelectedSideProperty = DependencyProperty.Register("SelectedSide", typeof(Side), typeof(HeroesTavernControl), new PropertyMetadata(SelectedSide_Changed));

        /// <summary>
        /// WPF calls this only when SelectedSide actually changes; the constructor fills the
        /// grids and logo for the default side.
        /// </summary>
        private static void SelectedSide_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HeroesTavernControl htc = d as HeroesTavernControl;
            htc.FillUniformGrids();
            htc.SetLogo();
        }
        
        public Side SelectedSide
        {
            get { return (Side)GetValue(SelectedSideProperty); }
            set { SetValue(SelectedSideProperty, value); }
        } 
        #endregion

        #region events

        /// <summary>
        /// Direct routing raises the event only on this control, and its args carry no hero, so
        /// listeners must rely on the command or the button Tag.
        /// </summary>
        public static readonly RoutedEvent SelectedHeroChangedEvent =
             EventManager.RegisterRoutedEvent(
                 "SelectedHeroChanged",
                 RoutingStrategy.Direct,
                 typeof(RoutedEventHandler),
                 typeof(HeroesTavernControl));

        public event RoutedEventHandler SelectedHeroChanged
        {
            add { AddHandler(SelectedHeroChangedEvent, value); }
            remove { RemoveHandler(SelectedHeroChangedEvent, value); }
        }
        #endregion
        #endregion 

        #region Methods

        public HeroesTavernControl()
        {
            InitializeComponent();
            FillUniformGrids();
            SetLogo();
        }

        /// <summary>
        /// Populates the uniform grids according to the side
        /// </summary>
        private void FillUniformGrids()
        {
            textBlockSide.Text = SelectedSide.ToString();

            // Tavern names are the key that matches heroes to grids, so two taverns with the same
            // name would show the same heroes.
            var taverns = TavernsCollectionComponent.Load().GetTavernsBySide(SelectedSide)
                .Select(t => t.Name).ToArray();

            var heroes = HeroesCollectionComponent.Load().GetHeroesBySide(SelectedSide);

            /*Fill each uniform grid*/
            for (int index = 0; index < taverns.Length; index++)
            {
                // The XAML must have an element with this name for every tavern index; FindName
                // returns null otherwise and Clear then throws.
                UniformGrid uniformGrid = (UniformGrid)FindName(string.Format("uniformGrid{0}", index));
                // Clearing first keeps a side change from piling new buttons onto the previous
                // side's buttons.
                uniformGrid.Children.Clear();
                var taverntextBlock = (TextBlock)FindName(string.Format("textBlock{0}", index));
                taverntextBlock.Text = taverns[index];
                // Only heroes whose tavern name equals this tavern's name are placed here, sorted
                // by Position, so grid order follows Position.
                var heroesTaverns = heroes.Where(hero => hero.TavernHero.Name == taverns[index])
                    .OrderBy(h => h.Position);
                foreach (HeroTavern hero in heroesTaverns)
                {
                    var button = CreateButton(hero);

                    button.ToolTip = (hero as AbstractHero).Name;

                    BitmapImage bitmap = new BitmapImage();
                    bitmap.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
                    // UriSource is only accepted between BeginInit and EndInit; the image loads
                    // when EndInit runs.
                    bitmap.BeginInit();
                    // A missing image file falls back to the question-mark picture, so every hero
                    // still gets a button.
                    if (File.Exists(((AbstractHero)hero).ImagePath))
                    {
                        bitmap.UriSource = new Uri(((AbstractHero)hero).ImagePath);
                    }
                    else
                    {
                        bitmap.UriSource = new Uri(ApplicationPaths.QuestionMark);
                    }
                    bitmap.EndInit();
                    button.Content = new System.Windows.Controls.Image() { Source = bitmap };
                    uniformGrid.Children.Add(button);
                    
                }
            }
           
        }
        
        private Button CreateButton(HeroTavern hero)
        {
            Button button = new Button();
            button.Style = (Style)this.FindResource("ButtonItemStyle");
            button.Width = 60;
            button.Height = 60;
            // Tag keeps the hero on the button, so code that finds the button can recover which
            // hero it shows.
            button.Tag = hero;
            button.Click += (sender, e) =>
            {
                // The command is read on each click, not when the button is made, so a later
                // change to the attached command still takes effect.
                var command = this.GetValue(CommandProperties.CommandProperty) as System.Windows.Input.ICommand;
                if (command != null)
                {
                    command.Execute( (hero as AbstractHero).Name);
                }
                
                // raise the event
                OnSelectedHeroChanged();
            };
            return button;
        }

        /// <summary>
        /// Called when the button is clicked
        /// </summary>
        private void OnSelectedHeroChanged()
        {
           
            RoutedEventArgs args = new RoutedEventArgs(HeroesTavernControl.SelectedHeroChangedEvent, this);
            RaiseEvent(args);
        }

        private void SetBackground()
        {
            // Builds the base directory plus Images\Taverns Background\ plus the side name and
            // .png; a side named Foo gives …\Images\Taverns Background\Foo.png.
            var imagePath = string.Format("{0}Images\\Taverns Background\\{1}.png",
                AppDomain.CurrentDomain.BaseDirectory, 
                SelectedSide.ToString());
            
            // If the file is missing the current background stays as it is.
            if (File.Exists(imagePath))
            {
                var imageBackground = (Image)FindName("ImageBackground");
                imageBackground.Source = new BitmapImage(new Uri(imagePath));
            }
        }

        private void SetLogo()
        {
            // The logo path is ApplicationPaths.Logo followed directly by the side name and .png,
            // so ApplicationPaths.Logo must already end with any separator needed.
            ImageLogo.Source = new BitmapImage(new Uri(string.Format("{0}{1}.png", ApplicationPaths.Logo, SelectedSide.ToString())));
        }
#endregion
              
    }
}
