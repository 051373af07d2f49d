/*
 * Mutable lookup record that pairs an int ID with its Nivel text.
 */
namespace EntityLayer
{
    public class Nivel_Usuario
    {
        public int ID_Nivel { get; set; }
        public string Nivel { get; set; }
    }
}
