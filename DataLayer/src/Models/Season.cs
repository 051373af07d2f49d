using System;

namespace DataLayer.Models
{
    /// <summary>
    /// The span in which the courts are open.
    /// </summary>
    public class Season
    {
        public int ID { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int Type { get; set; }
    }
}
