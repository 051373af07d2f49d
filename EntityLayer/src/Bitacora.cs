/*
 * Mutable record holding an int key, a user ID and four DateTime values, with no validation.
 */
namespace EntityLayer
{
    using System;
    
    public class Bitacora
    {
        public int ID_Bitacora { get; set; }
        public int ID_Usuario { get; set; }
        public System.DateTime Fecha_Entrada { get; set; }
        public System.DateTime Hora_Entrada { get; set; }
        public System.DateTime Fecha_Salida { get; set; }
        public System.DateTime Hora_Salida { get; set; }
    }
}
