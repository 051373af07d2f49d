using System;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>An amount of money set up for permits (the permit fee is one: PermitAmount).</summary>
    public class Amount
    {
        public long Fee { get; set; }
    }
}
