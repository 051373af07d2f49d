/*
 * Lists the signed-in transporter's applications in gvPermit and lets them open one for editing,
 * unless its status already forbids changes. Each request first checks the session and records
 * activity through UpdateTime. On first load it binds the grid from GetTPDetails_Inbox_Update and,
 * when the stored language is swahili, swaps in translated header texts, label text and empty-grid
 * text. Paging repeats the bind and the header translation. Row binding fills in cargo text for
 * rows whose column 2 reads Others. The two language links store a new choice and reload the page
 * so that Page_Load applies it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using PresentationLayer;

namespace PresentationLayer.Permit
{
    public partial class EditApplications : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by Page_Load and the language link handlers. Its Transporter_ID is set only in
        /// Page_Load, which runs before any click handler on a postback.
        /// </summary>
        BusinessLayer.BusinessEntities.Transporter.Registration empUser = new BusinessLayer.BusinessEntities.Transporter.Registration();
        /// <summary>
        /// Holds the value that GetLanguage returns in Veh_Reg_No. Only the exact text swahili
        /// switches the page to translated captions; any other value, empty included, keeps
        /// English.
        /// </summary>
        public string lang = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {

            if (Session["Contact"] == null)
            {
                // Redirect ends the response here, so the session reads below never run without a
                // contact in the session.
                Response.Redirect("~/Default.aspx");
            }
            // TID is parsed from its string form here but is cast straight to long elsewhere in
            // this class, so the session value must be stored as a boxed long.
            empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
            empUser.UpdateTime(empUser);
            if (!Page.IsPostBack)
            {
                BusinessLayer.BusinessEntities.Transporter.NewPermit obj1 = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                Master.lbl_User = Session["Contact"].ToString();
                try
                {
                    // The later steps in this try block read the header row that this bind
                    // creates. If anything throws, the empty catch leaves the page with whatever
                    // had been set up to that point.
                    gvPermit.DataSource = obj1.GetTPDetails_Inbox_Update((long)Session["TID"]);
                    gvPermit.DataBind();

                    BusinessLayer.BusinessEntities.Transporter.Registration objReg = empUser.GetLanguage((long)Session["TID"]);
                    if (objReg != null)
                    {
                        lang = objReg.Veh_Reg_No;
                    }
                    BusinessLayer.BusinessEntities.Admin.Language_Inbox lin = new BusinessLayer.BusinessEntities.Admin.Language_Inbox();
                    BusinessLayer.BusinessEntities.Admin.Language_Others all = new BusinessLayer.BusinessEntities.Admin.Language_Others();
                    // Each language hides its own link, leaving only the link that switches to the
                    // other language.
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        if (lin.ValidateInbox())
                        {
                            BusinessLayer.BusinessEntities.Admin.Language_Inbox objinbox = lin.GetInboxDetails();
                            if (objinbox != null)
                            {
                                lblUA.Text = objinbox.AColumn;

                                // Column 1 keeps its markup header and only columns 0 and 2 to 6
                                // are relabelled, so the grid's column order must match these
                                // indexes.
                                gvPermit.HeaderRow.Cells[0].Text = objinbox.AppNo;
                                gvPermit.HeaderRow.Cells[2].Text = objinbox.CName;
                                gvPermit.HeaderRow.Cells[3].Text = objinbox.Rfrom;
                                gvPermit.HeaderRow.Cells[4].Text = objinbox.Rto;
                                gvPermit.HeaderRow.Cells[5].Text = objinbox.AppDate;
                                gvPermit.HeaderRow.Cells[6].Text = objinbox.Status;
                            }
                            // The empty-grid text is translated only when the inbox captions were
                            // also available, because this check sits inside the ValidateInbox
                            // branch.
                            if (all.ValidateOthers())
                            {
                                BusinessLayer.BusinessEntities.Admin.Language_Others objothers = all.GetOthers();
                                if (objothers != null)
                                {
                                    gvPermit.EmptyDataText = objothers.No_Comment;
                                }
                            }
                        }
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Reads the clicked row's labels: lblID gives the application number, lblStatus gives the
        /// status text that decides the outcome, and lblApp gives the value passed to GetDFHS.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            string s = "";
            BusinessLayer.BusinessEntities.Admin.ApplicationStatus obj = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
            BusinessLayer.BusinessEntities.Transporter.NewPermit applicationno = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            BusinessLayer.BusinessEntities.Admin.WeightTicketGVM dfhType = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
            BusinessLayer.BusinessEntities.Admin.PermitDays getValidDays = new BusinessLayer.BusinessEntities.Admin.PermitDays();
            BusinessLayer.BusinessEntities.Transporter.Permit getPStatus = new BusinessLayer.BusinessEntities.Transporter.Permit();
            long Status = 5;
            GridViewRow gridViewRow = ((LinkButton)sender).NamingContainer as GridViewRow;
            Label label1 = (Label)gridViewRow.FindControl("lblID");
            Label label2 = (Label)gridViewRow.FindControl("lblStatus");
            Label label3 = (Label)gridViewRow.FindControl("lblApp");
            s = label2.Text;
            // Status takes whatever Status_ID a newly created ApplicationStatus holds. Only when
            // that is 0 is EmployeeUpdateComments called for this application number.
            Status = obj.Status_ID;
            obj.Application_No = int.Parse(label1.Text);
            if (Status == 0)
            {
                obj.EmployeeUpdateComments(obj);
            }
            BusinessLayer.BusinessEntities.Admin.ApplicationStatus getStatus = obj.ViewStatus(int.Parse(label1.Text));
            if (getStatus != null)
            {
                string Statu = getStatus.Status;
            }
            BusinessLayer.BusinessEntities.Admin.WeightTicketGVM getType = dfhType.GetDFHS(label3.Text);
            BusinessLayer.BusinessEntities.Admin.PermitDays pdays = getValidDays.EditDays(getType.PDays);
            if (pdays != null)
            {
                int days = pdays.Valid_Days;
            }
                // The outcome rests on the displayed status text alone. The four listed states
                // show an alert and stay on the page. Any other text opens UpdatePermit.aspx with
                // the application number passed through GetEncryptedData.
                if (s == "Issued Permit")
                {
                    Alert1(this.Page, "Permit issued, you cannot update this application");
                }
                else if (s == "Approved for Payment")
                {
                    Alert1(this.Page, "Application approved for payment, you cannot update this application");
                }
                else if (s == "Fee Paid")
                {
                    Alert1(this.Page, "Fee paid, you cannot update this application");
                }
                else if (s == "Invoice Expired")
                {
                    Alert1(this.Page, "Invoice Expired, you cannot update this application");
                }
                else
                {
                    Response.Redirect("UpdatePermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(label1.Text));
                }
        }
        /// <summary>
        /// Replaces the generic Others in column 2 with that application's cargo details. The value
        /// is HTML-encoded because it is written as raw cell text. A row whose lookup throws keeps
        /// Others, because the catch is empty.
        /// </summary>
        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
            BusinessLayer.BusinessEntities.Transporter.NewPermit obj = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string appN = ((Label)e.Row.FindControl("lblID")).Text;
                    TableCell cell = e.Row.Cells[2];
                    if (cell.Text == "Others")
                    {
                        BusinessLayer.BusinessEntities.Transporter.NewPermit objGood = obj.GePDetails(long.Parse(appN));
                        cell.Text = System.Web.HttpUtility.HtmlEncode(objGood.Cargo_Details);
                    }
                }
                catch
                {
                }
            }
        }
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // After PageIndex changes, the grid must be rebound from its source. DataBind rebuilds
            // the header row, so the Swahili header texts are applied again below. lblUA and
            // EmptyDataText are not set here; they keep their first-load values through view
            // state.
            gvPermit.PageIndex = e.NewPageIndex;
            BusinessLayer.BusinessEntities.Transporter.NewPermit obj1 = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
            gvPermit.DataSource = obj1.GetTPDetails_Inbox_Update((long)Session["TID"]);
            gvPermit.DataBind();
            try
            {
                BusinessLayer.BusinessEntities.Transporter.Registration objReg = empUser.GetLanguage((long)Session["TID"]);
                if (objReg != null)
                {
                    lang = objReg.Veh_Reg_No;
                }
                BusinessLayer.BusinessEntities.Admin.Language_Inbox lin = new BusinessLayer.BusinessEntities.Admin.Language_Inbox();
                if (lang == "swahili" && lin.ValidateInbox())
                {
                    BusinessLayer.BusinessEntities.Admin.Language_Inbox objinbox = lin.GetInboxDetails();
                    if (objinbox != null)
                    {
                        gvPermit.HeaderRow.Cells[0].Text = objinbox.AppNo;
                        gvPermit.HeaderRow.Cells[2].Text = objinbox.CName;
                        gvPermit.HeaderRow.Cells[3].Text = objinbox.Rfrom;
                        gvPermit.HeaderRow.Cells[4].Text = objinbox.Rto;
                        gvPermit.HeaderRow.Cells[5].Text = objinbox.AppDate;
                        gvPermit.HeaderRow.Cells[6].Text = objinbox.Status;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows the message and then sends the browser to Dashboard.aspx, whereas Alert1 shows it
        /// without leaving. Both register under the same key and type, so only the first script
        /// registered in a request is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            // Stores the choice for this transporter and reloads the page with a plain GET.
            // Page_Load then runs its first-load branch again and reads the new language.
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("EditApplications.aspx");
        }
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("EditApplications.aspx");
        }


        /// <summary>
        /// Typed access to the Default1 master page, used to set lbl_User.
        /// </summary>
        public new Default1 Master
        {
            get { return ((Default1)base.Master); }
        }
    }
}
