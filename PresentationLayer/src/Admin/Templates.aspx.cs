/*
 * Offers four fixed files from ~/Uploads/Documents as downloads, one link button per file. Each
 * click handler maps the file path, replaces the response with the file and ends the request.
 * Page_Load makes those clicks full postbacks and, on the first load, sends users without an AID
 * in session back to the start page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class Templates : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // GetCurrent returns null when there is no ScriptManager on the page or its master.
            // The four links are registered as full postback controls on every request, so their
            // clicks bypass partial rendering; a file download cannot be delivered through an
            // asynchronous UpdatePanel response.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(lnkDPolice);
            scriptManager.RegisterPostBackControl(lnkDTanesco);
            scriptManager.RegisterPostBackControl(lnkAdvg);
            scriptManager.RegisterPostBackControl(lnkEng);
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
            }
        }
        protected void lnkDPolice_Click(object sender, EventArgs e)
        {
                string file = Server.MapPath("~/Uploads/Documents/police.jpg");

                // Clear drops any buffered page output, so only the file is sent. The octet-stream
                // type with an attachment disposition makes the browser save the file under the
                // given name, and End stops the page from rendering after it.
                Response.Clear();
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("content-disposition", "attachment;filename=Police.jpg");


                Response.TransmitFile(file);
                Response.End();
        }
        protected void lnkDTanesco_Click(object sender, EventArgs e)
        {
            string file = Server.MapPath("~/Uploads/Documents/tanesco.jpg");

            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=TANESCO.jpg");


            Response.TransmitFile(file);
            Response.End();
        }
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            string file = Server.MapPath("~/Uploads/Documents/Sample_Tangazo.pdf");

            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=Sample_Tangazo.pdf");


            Response.TransmitFile(file);
            Response.End();
        }
        protected void lnkEng_Click(object sender, EventArgs e)
        {
            string file = Server.MapPath("~/Uploads/Documents/Sample_Tangazo_English.pdf");

            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=Sample_Tangazo_English.pdf");


            Response.TransmitFile(file);
            Response.End();
        }
        new public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }
    }
}
