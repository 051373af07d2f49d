/*
 * Pairs a point in time with two text values for display.
 */
using System;

namespace PresentationLayer.Models.ReservationModels
{
    public class ReservationRecord
    {
        public DateTime Time { get; set; }
        public string Avaibility { get; set; }
        public string Function { get; set; }
    }
}
