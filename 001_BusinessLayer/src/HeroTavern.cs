namespace BusinessLayer
{
    public class HeroTavern : AbstractHero
    {
        private TavernHero _tavern;

        private int _position;

        /// <summary>
        /// Setters raise change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public TavernHero TavernHero
        {
            get => _tavern;
            set
            {
                _tavern = value;
                NotifyPropertyChanged(nameof(TavernHero));
            }
        }
        public int Position
        {
            get => _position;
            set
            {
                _position = value;
                NotifyPropertyChanged(nameof(Position));
            }
        }

    }

    /// <summary>
    /// The two factions a hero can belong to.
    /// </summary>
    public enum Side
    {
        Scourge,
        Sentinel
    }
}
