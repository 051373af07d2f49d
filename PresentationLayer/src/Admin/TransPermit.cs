/*
 * Three property-only row types, each pairing a serial number and a text label with integer
 * counts, with no behavior of their own.
 */
using System;
using System.Web;

namespace PresentationLayer.Admin
{
    /// <summary>
    /// One name with a single count.
    /// </summary>
    public class TransPermit
    {
        public int SNo { get; set; }
        public String Name { get; set; }
        public int Count { get; set; }
    }
    /// <summary>
    /// One name with six separate counts.
    /// </summary>
    public class AdminPermit
    {
        public int SNo { get; set; }
        public String TrasName { get; set; }
        public int AllAppCnt { get; set; }
        public int ProcessCnt { get; set; }
        public int IssuedCnt { get; set; }
        public int FeeCnt { get; set; }
        public int ApproveCnt { get; set; }
        public int RejCnt { get; set; }
    }
    /// <summary>
    /// One designation with verified and pending counts.
    /// </summary>
    public class AdminPermit1
    {
        public int SNo { get; set; }
        public String Designation { get; set; }
        public int Verified { get; set; }
        public int Pending { get; set; }
    }
}
