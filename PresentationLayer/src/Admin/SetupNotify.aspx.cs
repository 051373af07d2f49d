/*
 * Runs an admin page for notifications. Each notification has a title, a description, an effective
 * date, a number of days that sets its expiry date, and an optional document. Documents are stored
 * on disk in a Notifications folder under the FilePath app setting. Access depends only on an AID
 * session value, with no per-screen rights lookup. Selecting a grid row loads its fields and shows
 * its stored file name on lnkEDoc1. Update, delete and the document link then find the checked row
 * again and read its key from the second cell. Stored files are named with a numeric prefix and an
 * underscore before the uploaded name.
 */
using BusinessLayer.BusinessEntities.Admin;
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;


namespace PresentationLayer.Admin
{
    public partial class SetupNotify : System.Web.UI.Page
    {
        /// <summary>
        /// One Notifi object is the gateway for the data calls and also the record filled from the
        /// form for AddNotify and UpdateNotify.
        /// </summary>
        private Notifi dep = new Notifi();
        /// <summary>
        /// Read when the page object is created. If the FilePath entry is missing, ToString is
        /// called on null and throws before any handler runs.
        /// </summary>
        public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            // Registers lnkEDoc1 for a full postback rather than an asynchronous one, because a
            // file download cannot be returned through a partial-page update.
            ScriptManager Sman = ScriptManager.GetCurrent(this.Page);
            Sman.RegisterPostBackControl(this.lnkEDoc1);
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                Page.DataBind();
                cmpFDate.Validate();
                gvDept.DataSource = dep.GetNotifi();
                gvDept.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The expiry date is the effective date plus Days: an effective date D with
                    // Days 10 gives D plus 10 days. Text that does not parse as a date or a number
                    // throws, and the outer catch writes the message to the response.
                    DateTime Edate = DateTime.Parse(txtFDate.Text);
                    Edate = Edate.AddDays(long.Parse(txtDays.Text));
                    long RefNo = 0;
                    // The prefix is the last inserted id plus one. If GetLastInsertedId throws, 1
                    // is used. RefNo is used only in the file name and is not set on dep.
                    try
                    {
                        RefNo = dep.GetLastInsertedId() + 1;
                    }
                    catch
                    {
                        RefNo = 1;
                    }
                    dep.Title = txtTitle.Text.Trim();
                    dep.Descrip = txtDesc.Text.Trim();
                    dep.Days = long.Parse(txtDays.Text);
                    dep.Effective_Date = DateTime.Parse(txtFDate.Text);
                    if (fuDoc1.HasFile)
                    {
                        // Path.GetFileName keeps only the name part of what the browser sent. For
                        // example, with RefNo 7 an upload named report.pdf is saved and recorded
                        // as 7_report.pdf.
                        string fileName = Path.GetFileName(fuDoc1.FileName);
                        fuDoc1.SaveAs(f_Path + "/Notifications/" + RefNo + "_" + fileName);
                        dep.Doc1_CT = fuDoc1.PostedFile.ContentType;
                        dep.Doc1_FileName = RefNo + "_" + fileName;
                    }
                    dep.AuditBy = 0;
                    dep.Expired_Date = Edate;
                    dep.AddNotify(dep);
                    Alert(this.Page, "New notification successfully added");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long EID = 0;
                    bool flag = true;
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                        if (rbDept.Checked)
                        {
                            EID = long.Parse(row.Cells[1].Text);
                            flag = false;
                        }
                    }
                    if (!flag)
                    {
                        // The stored record is fetched first so that its content type and file
                        // name carry over when no new file is uploaded. When a file is uploaded,
                        // the old file is deleted and the new one is saved as EID_name.
                        BusinessLayer.BusinessEntities.Admin.Notifi fdep = dep.EditNotify(EID);
                        dep.Sno = EID;
                        DateTime Edate = DateTime.Parse(txtFDate.Text);
                        Edate = Edate.AddDays(long.Parse(txtDays.Text));
                        dep.Title = txtTitle.Text.Trim();
                        dep.Descrip = txtDesc.Text.Trim();
                        dep.Days = long.Parse(txtDays.Text);
                        dep.Effective_Date = DateTime.Parse(txtFDate.Text);
                        if (fuDoc1.HasFile)
                        {
                            string path = f_Path + "/Notifications/" + fdep.Doc1_FileName;
                            if (System.IO.File.Exists(path))
                            {
                                System.IO.File.Delete(path);
                            }
                            string fileName = Path.GetFileName(fuDoc1.FileName);
                            fuDoc1.SaveAs(f_Path + "/Notifications/" + EID + "_" + fileName);
                            dep.Doc1_CT = fuDoc1.PostedFile.ContentType;
                            dep.Doc1_FileName = EID + "_" + fileName;
                        }
                        else
                        {
                            dep.Doc1_CT = fdep.Doc1_CT;
                            dep.Doc1_FileName = fdep.Doc1_FileName;
                        }
                        dep.AuditBy = 0;
                        dep.Expired_Date = Edate;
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
        /// Sends the selected notification's document. The file path is built from lnkEDoc1's text,
        /// which rbDept_CheckedChanged sets to the stored file name; the record fetched by EID only
        /// decides how the file is sent. With a stored content type, the whole file is read into
        /// memory and sent inline so the browser may display it. Without one, it is streamed as an
        /// octet-stream attachment for download. Response.End stops the rest of the page from being
        /// written after the file.
        /// </summary>
        protected void lnkEDoc1_Click(object sender, EventArgs e)
        {
            long EID = 0;
            bool flag = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                if (rbDept.Checked)
                {
                    EID = long.Parse(row.Cells[1].Text);
                    flag = false;
                }
            }
            if (!flag)
            {
                BusinessLayer.BusinessEntities.Admin.Notifi fdep = dep.EditNotify(EID);
                string fpath = f_Path + "/Notifications/";
                Response.Clear();
                if (fdep.Doc1_CT != null)
                {
                    Response.ContentType = fdep.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc1.Text);
                    byte[] bytes = System.IO.File.ReadAllBytes(fpath + lnkEDoc1.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc1.Text);
                    Response.TransmitFile(fpath + lnkEDoc1.Text);
                }
                Response.End();
            }
        }
        protected void cvDoc1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // 20971520 bytes is 20 × 1024 × 1024, which is 20 MB. A larger upload fails this
            // validator, so Page.IsValid blocks both add and update. With no file, the length is 0
            // and the check passes.
            if (fuDoc1.FileBytes.Length > 20971520)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
        /// <summary>
        /// Alert reloads SetupNotify.aspx after the message, clearing the form. Alert1 keeps the
        /// current form.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string alertMessage = "alert('" + message + "');window.location='SetupNotify.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", alertMessage, true);
        }
        public void Alert1(Page page, string message)
        {
            string alertMessage = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", alertMessage, true);
        }

        /// <summary>
        /// Refetches from GetNotifi and rebinds on each page change.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            gvDept.DataSource = dep.GetNotifi();
            gvDept.DataBind();
        }
        /// <summary>
        /// Keeps exactly one row selected and loads its record into the form. ToShortDateString
        /// formats the date in the request's culture, which is the same culture DateTime.Parse uses
        /// when the form is saved. Any exception is swallowed, so the form keeps whatever was
        /// filled before it.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long EID = 0;
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                    rbDept.Checked = false;
                }
                RadioButton orb = (RadioButton)sender;
                GridViewRow row1 = (GridViewRow)orb.NamingContainer;
                RadioButton rbDept1 = (RadioButton)row1.FindControl("rbDept");
                rbDept1.Checked = true;
                EID = long.Parse(row1.Cells[1].Text);
                Notifi energydep = dep.EditNotify(EID);
                if (energydep != null)
                {
                    txtTitle.Text = energydep.Title;
                    txtDesc.Text = energydep.Descrip;
                    txtDays.Text = energydep.Days.ToString();
                    txtFDate.Text = energydep.Effective_Date.ToShortDateString();
                    lnkEDoc1.Text = energydep.Doc1_FileName;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Deletes through DeleteGVMOverload with the key from the second cell. Any exception is
        /// written to the response.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                long EID = 0;
                bool flag = true;
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rbDept = (RadioButton)row.FindControl("rbDept");
                    if (rbDept.Checked)
                    {
                        EID = long.Parse(row.Cells[1].Text);
                        flag = false;
                    }
                }
                if (!flag)
                {
                    dep.Sno = EID;
                    dep.DeleteGVMOverload(EID);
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
        /// Reloads the page, dropping typed input, the selection and the shown file name.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupNotify.aspx");
        }
    }
}
