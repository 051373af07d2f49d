/*
 * Runs an admin page for notifications, each with a title, description, effective date, number of
 * days and an optional document. Every request looks up the session's role and its rights for the
 * Notifications screen, redirects when no right is granted, and hides the Add, Update or Delete
 * buttons the role lacks. Selecting a grid row fills the form and puts the stored file name in the
 * link text, which the download handler later uses to find the file. Add and Update set the expiry
 * as the effective date plus the days and save uploads under a serial-prefixed name in the
 * configured folder.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities;

namespace PresentationLayer.Admin.Employee
{
    public partial class SetupNotify : System.Web.UI.Page
    {
        #region Variables
        /// <summary>
        /// Entity filled field by field by Add and Update and then passed back into its own save
        /// methods. It is created with the page, so it starts fresh on each request.
        /// </summary>
        Notifi dep = new Notifi();
        /// <summary>
        /// Root folder for uploaded files, read from the FilePath app setting when the page object
        /// is built; documents go in its Notifications subfolder.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        #endregion

        #region "EVENTS"
        protected void Page_Load(object sender, EventArgs e)
        {
            // The download link is registered for full postbacks because writing a file into the
            // response does not work from an UpdatePanel partial postback.
            ScriptManager sManager = ScriptManager.GetCurrent(this.Page);
            sManager.RegisterPostBackControl(lnkEDoc1);
            ARights oUserO = new ARights();

            string strRefno = string.Empty;
            string strMName = string.Empty;
            // Rights are checked on every request, postbacks included, not only on first load.
            if (Session["RCODE"] == null)
                Response.Redirect("~/Default.aspx");
            strRefno = Session["RCODE"].ToString();
            // The module code from this lookup is used for the screen-rights query; when the
            // lookup returns null, strMName stays empty.
            ARights oUREmp = oUserO.GetScreen_EMP_Admin(strRefno);
            if (oUREmp != null)
            {
                strMName = oUREmp.MCode;
            }
            // Rights come back as "Y"/"N" strings. If no rights record is found, the buttons keep
            // their markup visibility.
            ARights oUR = oUserO.GetScreen(strRefno, strMName, "Notifications");
            if (oUR != null)
            {
                // A role with none of the four rights is sent to the dashboard. View is tested
                // only here, so any single granted right keeps the page open.
                if (oUR.Add == "N" && oUR.Update == "N" && oUR.Delete == "N" && oUR.View == "N")
                    Response.Redirect("Dashboard.aspx");
                if (oUR.Add == "Y")
                {
                    btnSubmit.Visible = true;
                }
                else
                {
                    btnSubmit.Visible = false;
                }
                if (oUR.Update == "Y")
                {
                    btnUpdate.Visible = true;
                }
                else
                {
                    btnUpdate.Visible = false;
                }
                if (oUR.Delete == "Y")
                {
                    btnDelete.Visible = true;
                }
                else
                {
                    btnDelete.Visible = false;
                }
            }
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                    Response.Redirect("~/Default.aspx");
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                // Evaluates the markup's data-binding expressions before cmpFDate is validated and
                // the grid is filled.
                Page.DataBind();
                cmpFDate.Validate();
                gvDept.DataSource = dep.GetNotifi();
                gvDept.DataBind();
            }
        }
        #endregion
        #region "FUNCTIONS"
        /// <summary>
        /// Adds a notification. The serial is taken as the last inserted id plus one, or 1 if that
        /// lookup throws, and is used only to prefix the uploaded file name.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // Expiry is the effective date plus txtDays, so a start on the 1st of a month
                    // with 10 days expires on the 11th. DateTime.Parse reads the text in the
                    // server's current culture.
                    DateTime x = DateTime.Parse(txtFDate.Text);
                    x = x.AddDays(long.Parse(txtDays.Text));
                    long sno = 0;
                    try
                    {
                        sno = dep.GetLastInsertedId() + 1;
                    }
                    catch { sno = 1; }
                    dep.Title = txtTitle.Text.Trim();
                    dep.Descrip = txtDesc.Text.Trim();
                    dep.Days = long.Parse(txtDays.Text);
                    dep.Effective_Date = DateTime.Parse(txtFDate.Text);
                    // Without an upload, Doc1_CT and Doc1_FileName are left as the entity's
                    // starting values.
                    if (fuDoc1.HasFile)
                    {
                        // Path.GetFileName drops any client folder path that a browser includes in
                        // FileName.
                        string fileName = System.IO.Path.GetFileName(fuDoc1.FileName);
                        // Stored as "<serial>_<name>", so serial 7 with report.pdf gives
                        // 7_report.pdf. The same string goes into Doc1_FileName so the download
                        // handler can find the file.
                        fuDoc1.SaveAs(f_Path + "/Notifications/" + sno + "_" + fileName);
                        dep.Doc1_CT = fuDoc1.PostedFile.ContentType;
                        dep.Doc1_FileName = sno + "_" + fileName;
                    }
                    dep.AuditBy = 0;
                    dep.Expired_Date = x;
                    dep.AddNotify(dep);
                    Alert(this.Page, "New notification successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Updates the checked notification after validation. The stored record is read first so
        /// its document fields can be kept, or its old file removed when a new one is uploaded.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long lSNO1 = 0;
                    bool dirborder = true;
                    foreach (GridViewRow Row in gvDept.Rows)
                    {
                        RadioButton rb = (RadioButton)Row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // Here the serial is read from cell index 1, not 2 as in the other
                            // setup pages.
                            lSNO1 = long.Parse(Row.Cells[1].Text);
                            dirborder = false;
                        }

                    }
                    if (!dirborder)
                    {
                        // original supplies only the document fields: the old file to delete, or
                        // the values to carry over when no new file is posted.
                        Notifi original = dep.EditNotify(lSNO1);
                        dep.Sno = lSNO1;
                        DateTime x = DateTime.Parse(txtFDate.Text);
                        x = x.AddDays(long.Parse(txtDays.Text));

                        dep.Title = txtTitle.Text.Trim();
                        dep.Descrip = txtDesc.Text.Trim();
                        dep.Days = long.Parse(txtDays.Text);
                        dep.Effective_Date = DateTime.Parse(txtFDate.Text);
                        if (fuDoc1.HasFile)
                        {
                            // The old file is removed before the new one is saved, and only if it
                            // exists on disk.
                            string dfileName = f_Path + "/Notifications/" + original.Doc1_FileName;
                            if (System.IO.File.Exists(dfileName))
                            {
                                System.IO.File.Delete(dfileName);
                            }
                            string fileName = System.IO.Path.GetFileName(fuDoc1.FileName);
                            // The replacement is named with the row's existing serial, following
                            // the same "<serial>_<name>" pattern as Add.
                            fuDoc1.SaveAs(f_Path + "/Notifications/" + lSNO1 + "_" + fileName);
                            dep.Doc1_CT = fuDoc1.PostedFile.ContentType;
                            dep.Doc1_FileName = lSNO1 + "_" + fileName;
                        }
                        else
                        {
                            dep.Doc1_CT = original.Doc1_CT;
                            dep.Doc1_FileName = original.Doc1_FileName;
                        }
                        dep.AuditBy = 0;
                        dep.Expired_Date = x;
                        dep.UpdateNotify(dep);
                        Alert(this.Page, "Successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the subject");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends the checked row's document to the browser. The file name comes from lnkEDoc1.Text,
        /// set during row selection, and the content type comes from a fresh EditNotify lookup.
        /// </summary>
        protected void lnkEDoc1_Click(object sender, EventArgs e)
        {
            long lSNO1 = 0;
            bool dirborder = true;
            foreach (GridViewRow Row in gvDept.Rows)
            {
                RadioButton rb = (RadioButton)Row.FindControl("rbDept");
                if (rb.Checked)
                {
                    lSNO1 = long.Parse(Row.Cells[1].Text);
                    dirborder = false;
                }

            }

            if (!dirborder)
            {
                Notifi original = dep.EditNotify(lSNO1);
                string f_Path1 = f_Path + "/Notifications/";

                Response.Clear();
                // With a stored content type, the file is read into memory and sent inline so the
                // browser can display it. Otherwise it is offered as a download, and TransmitFile
                // streams it without buffering it in memory.
                if (original.Doc1_CT != null)
                {
                    Response.ContentType = original.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc1.Text);
                    byte[] FileData = System.IO.File.ReadAllBytes(f_Path1 + lnkEDoc1.Text);
                    Response.BinaryWrite(FileData);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc1.Text);
                    Response.TransmitFile(f_Path1 + lnkEDoc1.Text);
                }
                // Ends the response so the page's HTML is not rendered after the file bytes.
                Response.End();
            }

        }

        /// <summary>
        /// Server-side size check: uploads over 20971520 bytes (20 × 1024 × 1024) fail. FileBytes
        /// is empty when nothing is posted, so a form without a file passes.
        /// </summary>
        protected void cvDoc1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (fuDoc1.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }

        /// <summary>
        /// Shows the requested grid page after fetching the notifications again.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetNotifi();
            gvDept.DataBind();
        }

        /// <summary>
        /// Makes the row radio buttons behave as one group and loads the chosen notification into
        /// the form. Any exception is swallowed, so a failed parse or lookup leaves the form
        /// unchanged.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long lSNO1 = 0;
                foreach (GridViewRow Row in gvDept.Rows)
                {
                    ((RadioButton)Row.FindControl("rbDept")).Checked = false;
                }

                RadioButton lnk = (RadioButton)sender;
                GridViewRow gvRow = (GridViewRow)lnk.NamingContainer;
                ((RadioButton)gvRow.FindControl("rbDept")).Checked = true;
                lSNO1 = long.Parse(gvRow.Cells[1].Text);

                Notifi cItems = dep.EditNotify(lSNO1);
                if (cItems != null)
                {
                    txtTitle.Text = cItems.Title;
                    txtDesc.Text = cItems.Descrip;
                    txtDays.Text = cItems.Days.ToString();
                    // The date is written with the server culture's short date format, the same
                    // culture DateTime.Parse uses when saving.
                    txtFDate.Text = cItems.Effective_Date.ToShortDateString();
                    // The link text holds the stored file name that lnkEDoc1_Click later uses as
                    // the path on disk.
                    lnkEDoc1.Text = cItems.Doc1_FileName;
                }

            }
            catch
            { }

        }

        /// <summary>
        /// Deletes the checked notification by serial through DeleteGVMOverload, reporting failures
        /// through Response.Write.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                long lSNO1 = 0;
                bool dirborder = true;
                foreach (GridViewRow Row in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)Row.FindControl("rbDept");
                    if (rb.Checked)
                    {
                        lSNO1 = long.Parse(Row.Cells[1].Text);
                        dirborder = false;
                    }

                }

                if (!dirborder)
                {
                    dep.Sno = lSNO1;
                    dep.DeleteGVMOverload(lSNO1);
                    Alert(this.Page, "Successfully deleted");
                }
                else
                {
                    Alert1(this.Page, "Please select the subject");
                }

            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
        }
        /// <summary>
        /// Reloads the page itself to clear the form, the selection and the link text.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupNotify.aspx");
        }
        #endregion

        #region Miscellaneous Functions
        /// <summary>
        /// Shows the message and then navigates back to SetupNotify.aspx so the grid is rebuilt.
        /// The message sits inside a single-quoted script string.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupNotify.aspx';";
            // Registered under the key "ALPS"; with the same type and key, only the first
            // registration in a request is emitted.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Message-only alert that leaves the form and selection in place.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed master access for lbl_User; the cast throws under any other master page.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
        #endregion
    }
}
