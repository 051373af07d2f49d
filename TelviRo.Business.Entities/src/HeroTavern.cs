/*
 * Holds a tavern reference and a numeric position for a hero, calling OnPropertyChanged with each
 * property's name after storing a new value.
 */
namespace TelviRo.Business.Entities
{
    public class HeroTavern : AbstractHero
    {
        private TavernHero _tavern;

        private int _position;

        public TavernHero TavernHero
        {
            get => _tavern;
            // No equality check, so assigning the same value still raises the notification.
            set
            {
                _tavern = value;
                OnPropertyChanged(nameof(TavernHero));
            }
        }
        public int Position
        {
            get => _position;
            set
            {
                _position = value;
                OnPropertyChanged(nameof(Position));
            }
        }

    }
}
