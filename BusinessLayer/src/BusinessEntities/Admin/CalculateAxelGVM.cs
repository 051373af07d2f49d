using System;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The axle and gross-mass fee calculation of a permit (the fee page creates one; the weight tickets hold the figures).</summary>
    public class CalculateAxelGVM
    {
    }
}
