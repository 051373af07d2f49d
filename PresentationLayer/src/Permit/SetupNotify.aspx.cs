/*
 * Lists up to ten notifications in fixed slots, plus three permit grids for the signed-in
 * transporter, and serves each notification's document for download. Page_Load runs on every
 * request, postbacks included. It fills each slot's title, description, file-name link and Sno
 * from Notifi.GNotifiy, binds the returned, approved and issued permit grids, and hides each
 * grid's fieldset when it has no rows. The aid fields live for one request only, so the document
 * click handlers depend on Page_Load having refilled them earlier in the same postback. Each
 * handler then fetches the notification again by that Sno and writes its file in place of the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using BusinessLayer.BusinessEntities.Admin;
using System.IO;
using System.Web.Configuration;
using BusinessLayer.BusinessEntities.Transporter;
using System.Web.UI.HtmlControls;
using BusinessLayer.Common;

namespace PresentationLayer.Permit
{
    public partial class SetupNotify : System.Web.UI.Page
    {
        /// <summary>
        /// One Notifi instance serves both the list in Page_Load and the per-document lookups in
        /// the click handlers.
        /// </summary>
        Notifi dep = new Notifi();

        /// <summary>
        /// Read when the page object is created on each request; a missing FilePath setting makes
        /// ToString throw before any handler runs. Document paths are built as this value plus
        /// "/Notifications/" plus the file name.
        /// </summary>
        public string f_Path = WebConfigurationManager.AppSettings["FilePath"].ToString();

        /// <summary>
        /// Sno of the notification shown in slot 1, read by lnkEDoc1_Click. Like aid2 to aid10, it
        /// starts at zero on every request and stays zero when the list has fewer entries than its
        /// slot number.
        /// </summary>
        private long aid1;

        private long aid2;

        private long aid3;

        private long aid4;

        private long aid5;

        private long aid6;

        private long aid7;

        private long aid8;

        private long aid9;

        /// <summary>
        /// Sno for the last slot; a notification at list index 10 or later has no field and is
        /// never shown.
        /// </summary>
        private long aid10;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Registering the ten document links as full-postback controls keeps their clicks out
            // of the UpdatePanel's partial updates. The handlers need this because they replace
            // the whole response with file bytes. GetCurrent returns null when no ScriptManager is
            // on the page or its master, and the next line would then throw.
            ScriptManager manager = ScriptManager.GetCurrent(this.Page);
            manager.RegisterPostBackControl(this.lnkEDoc1);
            manager.RegisterPostBackControl(this.lnkEDoc2);
            manager.RegisterPostBackControl(this.lnkEDoc3);
            manager.RegisterPostBackControl(this.lnkEDoc4);
            manager.RegisterPostBackControl(this.lnkEDoc5);
            manager.RegisterPostBackControl(this.lnkEDoc6);
            manager.RegisterPostBackControl(this.lnkEDoc7);
            manager.RegisterPostBackControl(this.lnkEDoc8);
            manager.RegisterPostBackControl(this.lnkEDoc9);
            manager.RegisterPostBackControl(this.lnkEDoc10);
            

            // Response.Redirect(string) ends the request here, so the lists below load only for a
            // signed-in contact.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            // A null list leaves every slot as the markup declares it; otherwise index i fills
            // slot i+1. With three notifications, slots 1 to 3 become visible and aid4 to aid10
            // stay zero.
            List<Notifi> noti = dep.GNotifiy();
            if (noti != null)
            {
                // The branches test i one value at a time; entries past index 9 match no branch
                // and are dropped.
                for (int i = 0; i < noti.Count; i++)
                {
                    if (i == 0)
                    {
                        txtTitle1.Text = noti[i].Title;
                        txtDesc1.Text = noti[i].Descrip;
                        lnkEDoc1.Text = noti[i].Doc1_FileName;
                        aid1 = noti[i].Sno;
                        tble1.Visible = true;
                        fs1.Visible = true;
                    }
                    if (i == 1)
                    {
                        txtTitle2.Text = noti[i].Title;
                        txtDesc2.Text = noti[i].Descrip;
                        lnkEDoc2.Text = noti[i].Doc1_FileName;
                        aid2 = noti[i].Sno;
                        tble2.Visible = true;
                        fs2.Visible = true;
                    }
                    if (i == 2)
                    {
                        txtTitle3.Text = noti[i].Title;
                        txtDesc3.Text = noti[i].Descrip;
                        lnkEDoc3.Text = noti[i].Doc1_FileName;
                        aid3 = noti[i].Sno;
                        tble3.Visible = true;
                        fs3.Visible = true;
                    }
                    if (i == 3)
                    {
                        // The slot-4 title label is declared as txtTitile4, so this name must
                        // match the designer field.
                        txtTitile4.Text = noti[i].Title;
                        txtDesc4.Text = noti[i].Descrip;
                        lnkEDoc4.Text = noti[i].Doc1_FileName;
                        aid4 = noti[i].Sno;
                        tble4.Visible = true;
                        fs4.Visible = true;
                    }

                    if (i == 4)
                    {
                        txtTitle5.Text = noti[i].Title;
                        txtDesc5.Text = noti[i].Descrip;
                        lnkEDoc5.Text = noti[i].Doc1_FileName;
                        aid5 = noti[i].Sno;
                        tble5.Visible = true;
                        fs5.Visible = true;
                    }
                    if (i == 5)
                    {
                        txtTitle6.Text = noti[i].Title;
                        txtDesc6.Text = noti[i].Descrip;
                        lnkEDoc6.Text = noti[i].Doc1_FileName;
                        aid6 = noti[i].Sno;
                        tble6.Visible = true;
                        fs6.Visible = true;
                    }
                    if (i == 6)
                    {
                        txtTitle7.Text = noti[i].Title;
                        txtDesc7.Text = noti[i].Descrip;
                        lnkEDoc7.Text = noti[i].Doc1_FileName;
                        aid7 = noti[i].Sno;
                        tble7.Visible = true;
                        fs7.Visible = true;
                    }
                    if (i == 7)
                    {
                        txtTitle8.Text = noti[i].Title;
                        txtDesc8.Text = noti[i].Descrip;
                        lnkEDoc8.Text = noti[i].Doc1_FileName;
                        aid8 = noti[i].Sno;
                        tble8.Visible = true;
                        fs8.Visible = true;
                    }

                    if (i == 8)
                    {
                        txtTitle9.Text = noti[i].Title;
                        txtDesc9.Text = noti[i].Descrip;
                        lnkEDoc9.Text = noti[i].Doc1_FileName;
                        aid9 = noti[i].Sno;
                        tble9.Visible = true;
                        fs9.Visible = true;
                    }
                    if (i == 9)
                    {
                        txtTitle10.Text = noti[i].Title;
                        txtDesc10.Text = noti[i].Descrip;
                        lnkEDoc10.Text = noti[i].Doc1_FileName;
                        aid10 = noti[i].Sno;
                        tble10.Visible = true;
                        fs10.Visible = true;
                    }
                }
            }

            NewPermit per = new NewPermit();
            // The unboxing cast needs TID stored as a boxed long; an int in the session would
            // throw InvalidCastException here. The grids are rebound on every request, postbacks
            // included.
            gvPermit.DataSource = per.GetNotify_Return((long)Session["TID"]);
            gvPermit.DataBind();
            gvPermit1.DataSource = per.GetNotify_Approve((long)Session["TID"]);
            gvPermit1.DataBind();
            gvPermit2.DataSource = per.GetNotify_Issue((long)Session["TID"]);
            gvPermit2.DataBind();
            // Rows.Count reflects the rows just bound, so an empty result hides the
            // returned-permit fieldset; fsA and fsI follow the same rule below.
            if (gvPermit.Rows.Count == 0)
            {
                fsR.Visible = false;
            }
            else
            {
                fsR.Visible = true;
            }

            if (gvPermit1.Rows.Count == 0)
            {
                fsA.Visible = false;
            }
            else
            {
                fsA.Visible = true;
            }

            if (gvPermit2.Rows.Count == 0)
            {
                fsI.Visible = false;
            }
            else
            {
                fsI.Visible = true;
            }
        }

        /// <summary>
        /// The link sits in a grid row template, so its NamingContainer is the GridViewRow. The
        /// row's lblID text goes through Utility.GetEncryptedData into the pID query of
        /// ViewPermit1.aspx. lnkView1_Click and lnkView2_Click do the same for the approved and
        /// issued grids, using lblID1 and lblID2.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)row.FindControl("lblID");
            Response.Redirect("ViewPermit1.aspx?pID=" + Utility.GetEncryptedData(lblID.Text));
        }
        protected void lnkView1_Click(object sender, EventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID1 = (Label)row.FindControl("lblID1");
            Response.Redirect("ViewPermit1.aspx?pID=" + Utility.GetEncryptedData(lblID1.Text));
        }
        protected void lnkView2_Click(object sender, EventArgs e)
        {
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID2 = (Label)row.FindControl("lblID2");
            Response.Redirect("ViewPermit1.aspx?pID=" + Utility.GetEncryptedData(lblID2.Text));
        }

        /// <summary>
        /// Serves slot 1's document. Page_Load set aid1 earlier in this request, and EditNotify
        /// fetches the record again; when it returns null, nothing is written and the page renders
        /// as usual. The file name comes from the link's visible text.
        /// </summary>
        protected void lnkEDoc1_Click(object sender, EventArgs e)
        {
            long id = aid1;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                // Clearing the buffer first keeps any page output already written out of the file
                // body.
                Response.Clear();
                // With a stored content type, the file is read wholly into memory and sent inline
                // so the browser can display it. Without one, TransmitFile streams it as a generic
                // attachment that the browser saves.
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc1.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc1.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc1.Text);
                    Response.TransmitFile(path + lnkEDoc1.Text);
                }
                // Response.End stops the page lifecycle, so no page markup is appended after the
                // file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 2, using aid2 and lnkEDoc2's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc2_Click(object sender, EventArgs e)
        {
            long id = aid2;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc2.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc2.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc2.Text);
                    Response.TransmitFile(path + lnkEDoc2.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 3, using aid3 and lnkEDoc3's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc3_Click(object sender, EventArgs e)
        {
            long id = aid3;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc3.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc3.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc3.Text);
                    Response.TransmitFile(path + lnkEDoc3.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 4, using aid4 and lnkEDoc4's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc4_Click(object sender, EventArgs e)
        {
            long id = aid4;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc4.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc4.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc4.Text);
                    Response.TransmitFile(path + lnkEDoc4.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 5, using aid5 and lnkEDoc5's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc5_Click(object sender, EventArgs e)
        {
            long id = aid5;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc5.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc5.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc5.Text);
                    Response.TransmitFile(path + lnkEDoc5.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 6, using aid6 and lnkEDoc6's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc6_Click(object sender, EventArgs e)
        {
            long id = aid6;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc6.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc6.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc6.Text);
                    Response.TransmitFile(path + lnkEDoc6.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 7, using aid7 and lnkEDoc7's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc7_Click(object sender, EventArgs e)
        {
            long id = aid7;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc7.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc7.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc7.Text);
                    Response.TransmitFile(path + lnkEDoc7.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 8, using aid8 and lnkEDoc8's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc8_Click(object sender, EventArgs e)
        {
            long id = aid8;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc8.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc8.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc8.Text);
                    Response.TransmitFile(path + lnkEDoc8.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 9, using aid9 and lnkEDoc9's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc9_Click(object sender, EventArgs e)
        {
            long id = aid9;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc9.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc9.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc9.Text);
                    Response.TransmitFile(path + lnkEDoc9.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Same steps as lnkEDoc1_Click for slot 10, using aid10 and lnkEDoc10's text as the file
        /// name.
        /// </summary>
        protected void lnkEDoc10_Click(object sender, EventArgs e)
        {
            long id = aid10;
            Notifi noitfy = dep.EditNotify(id);
            if (noitfy != null)
            {
                string path = f_Path + "/Notifications/";
                Response.Clear();
                if (noitfy.Doc1_CT != null)
                {
                    Response.ContentType = noitfy.Doc1_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkEDoc10.Text);
                    byte[] bytes = File.ReadAllBytes(path + lnkEDoc10.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkEDoc10.Text);
                    Response.TransmitFile(path + lnkEDoc10.Text);
                }
                Response.End();
            }
        }

        /// <summary>
        /// Shows the message in a browser alert and then reloads SetupNotify.aspx. The message is
        /// placed inside single quotes in the script. The script is registered under the page type
        /// and the key "ALPS"; a second registration with the same type and key in one request is
        /// ignored.
        /// </summary>
        public void Alert(Page page, string message)
        {
            String script = "alert('" + message + "');window.location='SetupNotify.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Same alert without the reload. It shares the "ALPS" key with Alert, so whichever runs
        /// first in a request is the only one emitted.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page's
        /// master is not a Default1_admin.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
