using System;
using System.Windows.Controls;
using TelviRo.Business.Components;
using TelviRo.Business.Entities;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Option page: the taverns of each side and their order. A copy of the collection is edited;
    /// Save stores it through TavernsCollectionComponent, Cancel reloads.
    /// </summary>
    public partial class TavernsCollectionControl : UserControl, IOptionsControl
    {
        private TavernsCollection tavernsCollection;

        public TavernsCollectionControl()
        {
            InitializeComponent();
            columnSide.ItemsSource = Enum.GetValues(typeof(Side));
            UpdateControls();
        }

        public bool Save()
        {
            dataGridTaverns.CommitEdit(DataGridEditingUnit.Row, true);
            TavernsCollectionComponent.Save(tavernsCollection);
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
            tavernsCollection = new TavernsCollection();
            foreach (Tavern tavern in TavernsCollectionComponent.Load().Taverns)
            {
                tavernsCollection.Taverns.Add(tavern.Clone());
            }
            dataGridTaverns.ItemsSource = tavernsCollection.Taverns;
        }
    }
}
