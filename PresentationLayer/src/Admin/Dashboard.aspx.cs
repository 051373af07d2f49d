/*
 * Builds an admin dashboard by loading counts from the business layer and turning them into
 * comma-separated lists of quoted values held in public string fields. Each label list (Desig,
 * Trans) pairs by position with a count list (DesigC, TransC). Page_Load fills the transporter,
 * control and designation figures on every request, but fills the dropdown and today's
 * all-transporter transaction counts only on the first GET. The four range buttons mark themselves
 * active through CssClass, and the dropdown handler finds the current range by comparing those
 * class strings. All of them recompute TransC for the selected transporter into the shared C1–C7
 * fields.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin
{
    public partial class Dashboard : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer helpers used for permit and invoice queries (np), designation status
        /// counts (aps) and transporter data (reg); a fresh set is created for each request because
        /// the page object is rebuilt on every request.
        /// </summary>
        NewPermit np = new NewPermit();
        ApplicationStatus aps = new ApplicationStatus();
        Registration reg = new Registration();
        /// <summary>
        /// Transporter count formatted for display, derived from TRAC1.
        /// </summary>
        public string TRAC = string.Empty;
        /// <summary>
        /// Formatted count of entries returned by GetControl, derived from WCC1.
        /// </summary>
        public string WCC = string.Empty;
        /// <summary>
        /// Desig holds eight quoted designation labels and DesigC holds the matching eight quoted
        /// counts, in the same order.
        /// </summary>
        public string Desig = string.Empty;
        public string DesigC = string.Empty;
        /// <summary>
        /// Trans holds seven quoted transaction labels and TransC holds the matching seven counts;
        /// TransC is rebuilt by every range handler.
        /// </summary>
        public string Trans = string.Empty;
        public string TransC = string.Empty;
        /// <summary>
        /// Raw counts behind TRAC and WCC; WCC1 stays 0 when GetControl returns null.
        /// </summary>
        public long TRAC1;
        public long WCC1;
        /// <summary>
        /// D1–D8 hold one designation count each, in the order used for Desig and DesigC.
        /// </summary>
        public long D1;
        public long D2;
        public long D3;
        public long D4;
        public long D5;
        public long D6;
        public long D7;
        public long D8;
        /// <summary>
        /// C1–C7 hold one transaction count per status, in the order of the Trans labels; the
        /// dropdown and button handlers overwrite them.
        /// </summary>
        public long C1;
        public long C2;
        public long C3;
        public long C4;
        public long C5;
        public long C6;
        public long C7;
       
       

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an "AID" session value the user is sent to the start page. Response.Redirect
            // with its default arguments ends the request at this point, so nothing below runs.
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            try
            {
                // The raw count is kept in TRAC1 and a formatted copy in TRAC. "N0" adds group
                // separators and drops decimals, so 12345 becomes "12,345" under an en-US culture;
                // the separator follows the current culture.
                TRAC1 = reg.GetTransportersC();
                TRAC = TRAC1.ToString("N0");
                List<NewPermit> WC = np.GetControl();
                // A null list leaves WCC1 at its default of 0, so WCC shows "0" instead of
                // throwing.
                if (WC != null)
                {
                    WCC1 = WC.Count;
                }
                WCC = WCC1.ToString("N0");
                //DESIGNATION
                Desig = "\"ALC\"";
                // Each appended label is written as a quoted item followed by a comma and space,
                // giving text such as "ALC", "ALE", … that can be embedded as a list literal.
                Desig += ", \"ALE\"";
                Desig += ", \"SE\"";
                Desig += ", \"DSE\"";
                Desig += ", \"DPS\"";
                Desig += ", \"PS\"";
                Desig += ", \"DM\"";
                Desig += ", \"Mnister\"";

                // Each status code is passed exactly as given, and the resulting count lands in
                // the field whose position matches its label in Desig. Reordering either list
                // misaligns labels and counts.
                D1 = aps.ViewStatusCountE(1);//ALC
                D2 = aps.ViewStatusCountE(2);//ALE
                D3 = aps.ViewStatusCountE(11);//SE
                D4 = aps.ViewStatusCountE(4);//DSE
                D5 = aps.ViewStatusCountE(5);//DPS
                D6 = aps.ViewStatusCountE(6);//PS
                D7 = aps.ViewStatusCountE(7);//DM
                D8 = aps.ViewStatusCountE(8);//MINISTER
                // With D1=5 and D2=0, DesigC begins "5", "0", so every count is emitted as a
                // quoted string in label order.
                DesigC = "\"" + D1 + "\"";
                DesigC = DesigC + ", \"" + D2 + "\"";
                DesigC = DesigC + ", \"" + D3 + "\"";
                DesigC = DesigC + ", \"" + D4 + "\"";
                DesigC = DesigC + ", \"" + D5 + "\"";
                DesigC = DesigC + ", \"" + D6 + "\"";
                DesigC = DesigC + ", \"" + D7 + "\"";
                DesigC = DesigC + ", \"" + D8 + "\"";

                //TRANCACTIONS
                Trans = "\"Approval for Payment\"";
                // These are display labels only. The status strings passed to GetAPPC/GetAPPCT
                // below are separate (for example "Approved for Payment" versus "Approval for
                // Payment"), so editing one set does not change the other.
                Trans = Trans + ", \"Waiting Control Number\"";
                Trans = Trans + ", \"Fee Paid\"";
                Trans = Trans + ", \"Issued Permit\"";
                Trans = Trans + ", \"Expired Invoice\"";
                Trans = Trans + ", \"Deleted Application\"";
                Trans = Trans + ", \"Cancelled Applications\"";
            }
            catch (Exception ex)
            {
                // Any failure while loading the figures is written into the response, and
                // execution still continues to the first-load block below.
                Response.Write(ex.ToString());
            }
            // Runs only on the first GET. On postbacks TransC stays empty unless a range button or
            // the dropdown handler refills it, and the dropdown keeps its items and selection
            // through view state.
            if (!Page.IsPostBack)
            {
                // Runs before the transaction counts below are read, so those counts are taken
                // after this update call.
                np.UpdateInvoiceStatus_Admin();
                reg.dynamicTransporters(ddlTrans);
                // The round trip through ToShortDateString and Parse drops the time of day, so
                // 14:35 becomes 00:00 of the same day; this is the start date for the daily
                // counts.
                DateTime TS = System.DateTime.Now;
                string DTD = TS.ToShortDateString();

                DateTime D = DateTime.Parse(DTD);
                //TRANSACTIONS WITH DAY COUNTING
                C1 = np.GetAPPC(D, "Approved for Payment");
                // Counts for all transporters, one call per status, each taking the start-of-day
                // date D.
                C2 = np.GetAPPC(D, "Waiting for Control No");
                C3 = np.GetAPPC(D, "Fee Paid");
                C4 = np.GetAPPC(D, "Issued Permit");
                C5 = np.GetAPPC(D, "Invoice Expired");
                C6 = np.GetAPPC(D, "Deleted");
                C7 = np.GetAPPC(D, "Cancelled");
                // Same quoted-list layout as DesigC, in C1–C7 order to match Trans.
                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
        }

        /// <summary>
        /// Recomputes TransC for the newly selected transporter over whichever range button is
        /// marked active. If no button's CssClass equals the active string exactly, no branch runs
        /// and TransC stays empty.
        /// </summary>
        protected void ddlTrans_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                // This exact string comparison mirrors the class that btnDay_Click assigns;
                // changing the class text in any click handler requires the same change here.
                if(btnDay.CssClass== "btn btn-primary btn-sm px-xl-3 active")
                {
                    DateTime TS = System.DateTime.Now;
                    string DTD = TS.ToShortDateString();

                    DateTime D = DateTime.Parse(DTD);
                    //TRANSACTIONS WITH DAY COUNTING
                    C1 = np.GetAPPCT(D, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                    // long.Parse throws FormatException if the selected value is not numeric. The
                    // catch below then writes the error, and counts already assigned in this
                    // branch remain.
                    C2 = np.GetAPPCT(D, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                    C3 = np.GetAPPCT(D, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                    C4 = np.GetAPPCT(D, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                    C5 = np.GetAPPCT(D, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                    C6 = np.GetAPPCT(D, "Deleted", long.Parse(ddlTrans.SelectedValue));
                    C7 = np.GetAPPCT(D, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                    TransC = "\"" + C1 + "\"";
                    TransC = TransC + ", \"" + C2 + "\"";
                    TransC = TransC + ", \"" + C3 + "\"";
                    TransC = TransC + ", \"" + C4 + "\"";
                    TransC = TransC + ", \"" + C5 + "\"";
                    TransC = TransC + ", \"" + C6 + "\"";
                    TransC = TransC + ", \"" + C7 + "\"";
                }
                else if(btnWeek.CssClass == "btn btn-primary btn-sm px-xl-3 active")
                {
                    DateTime TS = System.DateTime.Now;
                    string DTD = TS.ToShortDateString();

                    // The week start keeps the current time of day, unlike the day branch, which
                    // truncates to midnight; 14:35 now gives 14:35 seven days earlier.
                    DateTime DTD1 = TS.AddDays(-7);

                    //TRANSACTIONS WITH DAY COUNTING
                    C1 = np.GetAPPCT(DTD1, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                    C2 = np.GetAPPCT(DTD1, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                    C3 = np.GetAPPCT(DTD1, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                    C4 = np.GetAPPCT(DTD1, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                    C5 = np.GetAPPCT(DTD1, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                    C6 = np.GetAPPCT(DTD1, "Deleted", long.Parse(ddlTrans.SelectedValue));
                    C7 = np.GetAPPCT(DTD1, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                    TransC = "\"" + C1 + "\"";
                    TransC = TransC + ", \"" + C2 + "\"";
                    TransC = TransC + ", \"" + C3 + "\"";
                    TransC = TransC + ", \"" + C4 + "\"";
                    TransC = TransC + ", \"" + C5 + "\"";
                    TransC = TransC + ", \"" + C6 + "\"";
                    TransC = TransC + ", \"" + C7 + "\"";
                }
                else if(btnMonth.CssClass== "btn btn-primary btn-sm px-xl-3 active")
                {
                    DateTime TS = System.DateTime.Now;
                    string DTD = TS.ToShortDateString();

                    // AddMonths clamps to the last valid day, so the 31st stepping back into a
                    // 30-day month gives the 30th.
                    DateTime DTD1 = TS.AddMonths(-1);

                    //TRANSACTIONS WITH DAY COUNTING
                    C1 = np.GetAPPCT(DTD1, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                    C2 = np.GetAPPCT(DTD1, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                    C3 = np.GetAPPCT(DTD1, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                    C4 = np.GetAPPCT(DTD1, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                    C5 = np.GetAPPCT(DTD1, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                    C6 = np.GetAPPCT(DTD1, "Deleted", long.Parse(ddlTrans.SelectedValue));
                    C7 = np.GetAPPCT(DTD1, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                    TransC = "\"" + C1 + "\"";
                    TransC = TransC + ", \"" + C2 + "\"";
                    TransC = TransC + ", \"" + C3 + "\"";
                    TransC = TransC + ", \"" + C4 + "\"";
                    TransC = TransC + ", \"" + C5 + "\"";
                    TransC = TransC + ", \"" + C6 + "\"";
                    TransC = TransC + ", \"" + C7 + "\"";
                }
                else if(btnYear.CssClass== "btn btn-primary btn-sm px-xl-3 active")
                {
                    DateTime TS = System.DateTime.Now;
                    string DTD = TS.ToShortDateString();

                    // AddYears keeps month and day, except that a leap day maps to the 28th in a
                    // non-leap year.
                    DateTime DTD1 = TS.AddYears(-1);

                    //TRANSACTIONS WITH DAY COUNTING
                    C1 = np.GetAPPCT(DTD1, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                    C2 = np.GetAPPCT(DTD1, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                    C3 = np.GetAPPCT(DTD1, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                    C4 = np.GetAPPCT(DTD1, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                    C5 = np.GetAPPCT(DTD1, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                    C6 = np.GetAPPCT(DTD1, "Deleted", long.Parse(ddlTrans.SelectedValue));
                    C7 = np.GetAPPCT(DTD1, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                    TransC = "\"" + C1 + "\"";
                    TransC = TransC + ", \"" + C2 + "\"";
                    TransC = TransC + ", \"" + C3 + "\"";
                    TransC = TransC + ", \"" + C4 + "\"";
                    TransC = TransC + ", \"" + C5 + "\"";
                    TransC = TransC + ", \"" + C6 + "\"";
                    TransC = TransC + ", \"" + C7 + "\"";
                }
            }
            catch(Exception ex)
            {
                // Errors from parsing or queries are written into the response instead of
                // propagating.
                Response.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Marks Day as the active range, so later dropdown changes take the day branch, then
        /// recomputes the counts from the start of today for the selected transporter.
        /// </summary>
        protected void btnDay_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                // These class strings must match the literals compared in
                // ddlTrans_SelectedIndexChanged. Button CssClass is kept in view state, which lets
                // the active range survive postbacks.
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3";
                DateTime TS = System.DateTime.Now;
                string DTD = TS.ToShortDateString();

                DateTime D = DateTime.Parse(DTD);
                //TRANSACTIONS WITH DAY COUNTING
                C1 = np.GetAPPCT(D, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                C2 = np.GetAPPCT(D, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                C3 = np.GetAPPCT(D, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                C4 = np.GetAPPCT(D, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                C5 = np.GetAPPCT(D, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                C6 = np.GetAPPCT(D, "Deleted", long.Parse(ddlTrans.SelectedValue));
                C7 = np.GetAPPCT(D, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
            catch(Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Marks Week active and counts from exactly seven days before now for the selected
        /// transporter.
        /// </summary>
        protected void btnWeek_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3";
                DateTime TS = System.DateTime.Now;
                string DTD = TS.ToShortDateString();

                DateTime DTD1 = TS.AddDays(-7);

                //TRANSACTIONS WITH DAY COUNTING
                C1 = np.GetAPPCT(DTD1, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                C2 = np.GetAPPCT(DTD1, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                C3 = np.GetAPPCT(DTD1, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                C4 = np.GetAPPCT(DTD1, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                C5 = np.GetAPPCT(DTD1, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                C6 = np.GetAPPCT(DTD1, "Deleted", long.Parse(ddlTrans.SelectedValue));
                C7 = np.GetAPPCT(DTD1, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
            catch(Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Marks Month active and counts from one calendar month before now, at the current time of
        /// day.
        /// </summary>
        protected void btnMonth_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3";
                DateTime TS = System.DateTime.Now;
                string DTD = TS.ToShortDateString();

                DateTime DTD1 = TS.AddMonths(-1);

                //TRANSACTIONS WITH DAY COUNTING
                C1 = np.GetAPPCT(DTD1, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                C2 = np.GetAPPCT(DTD1, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                C3 = np.GetAPPCT(DTD1, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                C4 = np.GetAPPCT(DTD1, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                C5 = np.GetAPPCT(DTD1, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                C6 = np.GetAPPCT(DTD1, "Deleted", long.Parse(ddlTrans.SelectedValue));
                C7 = np.GetAPPCT(DTD1, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
            catch(Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Marks Year active and counts from one year before now for the selected transporter.
        /// </summary>
        protected void btnYear_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                DateTime TS = System.DateTime.Now;
                string DTD = TS.ToShortDateString();

                DateTime DTD1 = TS.AddYears(-1);
                //TRANSACTIONS WITH DAY COUNTING
                C1 = np.GetAPPCT(DTD1, "Approved for Payment", long.Parse(ddlTrans.SelectedValue));
                C2 = np.GetAPPCT(DTD1, "Waiting for Control No", long.Parse(ddlTrans.SelectedValue));
                C3 = np.GetAPPCT(DTD1, "Fee Paid", long.Parse(ddlTrans.SelectedValue));
                C4 = np.GetAPPCT(DTD1, "Issued Permit", long.Parse(ddlTrans.SelectedValue));
                C5 = np.GetAPPCT(DTD1, "Invoice Expired", long.Parse(ddlTrans.SelectedValue));
                C6 = np.GetAPPCT(DTD1, "Deleted", long.Parse(ddlTrans.SelectedValue));
                C7 = np.GetAPPCT(DTD1, "Cancelled", long.Parse(ddlTrans.SelectedValue));
                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
            catch(Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }

        /// <summary>
        /// Navigates to the transactions page.
        /// </summary>
        protected void btnTrans_Click(object sender, EventArgs e)
        {
            Response.Redirect("Trans.aspx");
        }

        /// <summary>
        /// Navigates to the control-number page.
        /// </summary>
        protected void btnControl_Click(object sender, EventArgs e)
        {
            Response.Redirect("ContN.aspx");
        }
    }
}
