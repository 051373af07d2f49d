/*
 * Mutable lookup record that pairs an int ID with its Estado text.
 */
namespace EntityLayer
{
    public class Estado_Solicitud
    {
        public int ID_Estado { get; set; }
        public string Estado { get; set; }
    }
}
