/*
 * Mutable record of a numbered payment with its date and decimal value, tied to another record
 * through ID_Prestamo.
 */
namespace EntityLayer
{
    using System;
    
    public class Pago_Cuota
    {
        public int ID_Pago { get; set; }
        public int Numero_Cuota { get; set; }
        public System.DateTime Fecha_Pago { get; set; }
        public decimal Valor_Pago { get; set; }
        public int ID_Prestamo { get; set; }
    }
}
