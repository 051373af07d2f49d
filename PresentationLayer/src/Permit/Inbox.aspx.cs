/*
 * Shows the logged-in transporter's permit applications in a paged grid and sends a clicked row to
 * an update or view page. Page_Load and the paging handler both fill gvPermit from
 * NewPermit.GetTPDetails_Inbox using the TID session value. When the stored language is "swahili",
 * they then replace the header texts with those from Language_Inbox. InbRowDataBound runs for each
 * bound row, swapping an "others" cargo text for real details and merging several status wordings
 * into one. The language links save a preference and redirect back here, so the first-load path
 * applies it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Permit
{
    public partial class Inbox : System.Web.UI.Page
    {
        /// <summary>
        /// Stays empty unless GetLanguage returns a record, so any value other than "swahili" keeps
        /// the default headers and hides the English link.
        /// </summary>
        public string lang = "";
        /// <summary>
        /// Created fresh with each request and shared by the load, paging and language handlers,
        /// which use it only to call into Registration.
        /// </summary>
        private Registration empUser = new Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a Contact session value the user is sent to the start page;
            // Response.Redirect ends the request here, so the TID reads below are not reached.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (!Page.IsPostBack)
            {
                // The session TID is parsed from text here, while the calls below unbox it with a
                // long cast, which needs the stored value to be a long.
                empUser.Transporter_ID = int.Parse(Session["TID"].ToString());
                empUser.UpdateTime(empUser);

                NewPermit Pnt = new NewPermit();
                Master.lbl_User = Session["Contact"].ToString();
                // Header texts must be replaced after DataBind, because binding rebuilds the
                // header row.
                gvPermit.DataSource = Pnt.GetTPDetails_Inbox((long)Session["TID"]);
                gvPermit.DataBind();
                //To change language
                try
                {
                    // Any exception in this block is swallowed, leaving whatever header text and
                    // link visibility were already set when it was thrown.
                    Registration rs = empUser.GetLanguage((long)Session["TID"]);
                    if (rs != null)
                    {
                        // The language name is read from the Veh_Reg_No field of the record
                        // GetLanguage returns.
                        lang = rs.Veh_Reg_No;
                    }
                    Language_Inbox Dnt = new Language_Inbox();
                    Language_Others No = new Language_Others();
                    if (lang == "swahili")
                    {
                        lnkSwahili.Visible = false;
                        if (Dnt.ValidateInbox())
                        {
                            Language_Inbox DS = Dnt.GetInboxDetails();
                            if (DS != null)
                            {
                                // Column 1 is not renamed; columns 0 and 2 to 6 take their text
                                // from the Language_Inbox record, for example Cells[6] gets
                                // DS.Status.
                                gvPermit.HeaderRow.Cells[0].Text = DS.AppNo;
                                gvPermit.HeaderRow.Cells[2].Text = DS.CName;
                                gvPermit.HeaderRow.Cells[3].Text = DS.Rfrom;
                                gvPermit.HeaderRow.Cells[4].Text = DS.Rto;
                                gvPermit.HeaderRow.Cells[5].Text = DS.AppDate;
                                gvPermit.HeaderRow.Cells[6].Text = DS.Status;
                            }
                        }
                        if (No.ValidateOthers())
                        {
                            Language_Others NS = No.GetOthers();
                            if (NS != null)
                            {
                                // Text the grid shows when the inbox query returns no rows.
                                gvPermit.EmptyDataText = NS.No_Comment;
                            }
                        }
                    }
                    else
                    {
                        lnkEnglish.Visible = false;
                    }
                }
                catch
                { }
            }
        }
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus obj = new ApplicationStatus();
            long status = 5;
            // The clicked LinkButton's naming container is its grid row, so lblID is found within
            // that same row to get the application number.
            GridViewRow oItem = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)oItem.FindControl("lblID");
            // status takes the Status_ID of the newly created obj, and EmployeeUpdateComments is
            // called only when that is 0.
            status = obj.Status_ID;
            obj.Application_No = int.Parse(lblID.Text);
            if (status == 0)
            {
                obj.EmployeeUpdateComments(obj);
            }

            ApplicationStatus StatusDetails = obj.ViewStatus(int.Parse(lblID.Text));

            string Status = "";
            if (StatusDetails != null)
            {
                Status = StatusDetails.Status;
            }
            // Only an exact "Applicant" status goes to UpdatePermit; a missing status record
            // leaves Status empty and goes to ViewPermit, both with the number encrypted in pID.
            if (Status == "Applicant")
            {
                Response.Redirect("UpdatePermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(lblID.Text));
            }
            else
            {
                Response.Redirect("ViewPermit.aspx?pID=" + BusinessLayer.Common.Utility.GetEncryptedData(lblID.Text));
            }
        }

        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index is set before rebinding so DataBind shows that page; the data is
            // fetched again because DataSource is not kept between requests.
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit Pnt = new NewPermit();
            gvPermit.DataSource = Pnt.GetTPDetails_Inbox((long)Session["TID"]);
            gvPermit.DataBind();
            //To change language
            try
            {
                Registration rs = empUser.GetLanguage((long)Session["TID"]);
                if (rs != null)
                {
                    lang = rs.Veh_Reg_No;
                }
                Language_Inbox Dnt = new Language_Inbox();
                // Rebinding rebuilds the header row, so the Swahili headers are applied again
                // here; the empty-data text and link visibility are not touched.
                if (lang == "swahili")
                {
                    if (Dnt.ValidateInbox())
                    {
                        Language_Inbox DS = Dnt.GetInboxDetails();
                        if (DS != null)
                        {
                            gvPermit.HeaderRow.Cells[0].Text = DS.AppNo;
                            gvPermit.HeaderRow.Cells[2].Text = DS.CName;
                            gvPermit.HeaderRow.Cells[3].Text = DS.Rfrom;
                            gvPermit.HeaderRow.Cells[4].Text = DS.Rto;
                            gvPermit.HeaderRow.Cells[5].Text = DS.AppDate;
                            gvPermit.HeaderRow.Cells[6].Text = DS.Status;
                        }
                    }
                }
            }
            catch
            { }
        }

        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit Nt = new NewPermit();
            // Header, footer and pager rows are skipped; only data rows are rewritten.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // A failure while rewriting a row is swallowed, so that row keeps its bound text.
                try
                {
                    //To set cargo description & status
                    string appNo = ((Label)e.Row.FindControl("lblID")).Text;
                    TableCell detailcell = e.Row.Cells[2];
                    TableCell statusCell = e.Row.Cells[6];
                    // A cargo cell reading "others" in any case is replaced with Cargo_Details for
                    // this application, HTML-encoded because cell Text is rendered without
                    // encoding.
                    if (detailcell.Text.ToLower() == "others")
                    {
                        NewPermit NP = Nt.GePDetails(long.Parse(appNo));
                        detailcell.Text = System.Web.HttpUtility.HtmlEncode(NP.Cargo_Details);
                    }
                    // Status text containing "process", "forward" or "return" in any case shows as
                    // "In Process", e.g. "Forwarded" lowercases to "forwarded", which contains
                    // "forward".
                    if (statusCell.Text.ToLower().Contains("process") || statusCell.Text.ToLower().Contains("forward")
                        || statusCell.Text.ToLower().Contains("return"))
                    {
                        statusCell.Text = "In Process";
                    }
                }
                catch { }
            }
        }

        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            // Stores the preference and redirects rather than rebinding, so the first-load path in
            // Page_Load applies the headers and link visibility.
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("Inbox.aspx");
        }

        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("Inbox.aspx");
        }
        /// <summary>
        /// Typed view of the master page, used to set lbl_User.
        /// </summary>
        public Default1 Master
        {
            get
            {
                return (Default1)this.Page.Master;
            }
        }
    }
}
