/*
 * Builds a fixed list of twelve vendor names in constructor order, so every new instance holds the
 * same entries.
 */
using System.Collections.Generic;

namespace TelviRo.UI.WPFClient
{
    public class Vendors : List<string>
    {
        public Vendors()
        {
            Add("Cache/Gateway");
            Add("Ancient of Wonders/Graveyard");
            Add("Leragas The Vile ('Secret' Shop)");
            Add("Sena The Accessorizer");
            Add("Beazel The Weapons Dealer");
            Add("Level 1 (Human) Recipes");
            Add("Level 2 (Orc) Recipes");
            Add("Level 3 (Night Elf) Recipes");
            Add("Level 4 (Undead) Recipes");
            Add("Level 5 (Blood Elf) Recipes");
            Add("Roshan");
            // The "None" entry always comes last, after all eleven named vendors.
            Add("None");
        }
    }
}
