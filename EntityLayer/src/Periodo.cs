/*
 * Mutable record that pairs an int ID with an integer Cantidad_Meses value.
 */
namespace EntityLayer
{
    public class Periodo
    {
        public int ID_Periodo { get; set; }
        public int Cantidad_Meses { get; set; }
    }
}
