/*
 * A Windows Forms button that also carries a hero name and a hero side, stored and returned
 * unchanged with no checks.
 */
using System.Windows;

namespace DotaHeroBrowser
{
    class ButtonHero : System.Windows.Forms.Button
    {

        private string heroName;
        private string heroSide;

        public ButtonHero()
        {

        }

        public string HeroName
        {
            get { return heroName; }
            set
            {
                heroName = value;
            }
        }

        public string HeroSide
        {
            get { return heroSide; }
            set
            {
                heroSide = value;
            }
        }
    }
}
