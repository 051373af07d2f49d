using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TelviRo.Business.Components;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Option page: the heroes, their side, tavern and place in it. A copy of the collection is
    /// edited; Save stores it through HeroesCollectionComponent, Cancel reloads.
    /// </summary>
    public partial class HeroesCollectionControl : UserControl, IOptionsControl
    {
        private HeroesCollection heroesCollection;

        public HeroesCollectionControl()
        {
            InitializeComponent();
            columnSide.ItemsSource = Enum.GetValues(typeof(Side));
            columnTavern.ItemsSource = TavernsCollectionComponent.Load().Taverns.Select(t => t.Name).ToList();
            UpdateControls();
        }

        public bool Save()
        {
            dataGridHeroes.CommitEdit(DataGridEditingUnit.Row, true);
            HeroesCollectionComponent.Save(heroesCollection);
            // The saved collection is now the one the program uses; editing goes on in a new copy.
            UpdateControls();
            return true;
        }

        public void Cancel()
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            heroesCollection = new HeroesCollection();
            foreach (HeroTavern hero in HeroesCollectionComponent.Load().Heroes)
            {
                heroesCollection.Heroes.Add(new HeroTavern()
                {
                    Name = hero.Name,
                    Side = hero.Side,
                    Position = hero.Position,
                    TavernHero = hero.TavernHero == null ? null : new TavernHero() { Name = hero.TavernHero.Name }
                });
            }
            dataGridHeroes.ItemsSource = heroesCollection.Heroes;
        }

        private void ButtonPicture_Click(object sender, RoutedEventArgs e)
        {
            // The chosen picture is copied at once to the hero's image path.
            var hero = dataGridHeroes.SelectedItem as HeroTavern;
            if (hero == null)
                return;
            var fileName = Dialogs.OpenImageFileDialog();
            if (fileName != null)
                HandleExceptions.UIPolicy(() => { hero.ImagePath = fileName; });
        }
    }
}
