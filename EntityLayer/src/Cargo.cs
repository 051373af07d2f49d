/*
 * Mutable record of an int key, a name string and an unvalidated decimal salario.
 */
namespace EntityLayer
{
    public class Cargo
    {
        public int ID_Cargo { get; set; }
        public string Nombre_Cargo { get; set; }
        public decimal salario { get; set; }
    }
}
