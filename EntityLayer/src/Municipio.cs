/*
 * Mutable lookup record that pairs an int ID with a Nombre_Municipio string.
 */
namespace EntityLayer
{
    public class Municipio
    {
        public int ID_Municipio { get; set; }
        public string Nombre_Municipio { get; set; }
    }
}
