/*
 * Shows the transporter's template page in English or Swahili and serves four fixed files from
 * Uploads/Documents as downloads. On the first load, the stored language preference decides which
 * language link is hidden. For Swahili, it also decides whether the template text and two document
 * link captions are replaced from the language tables. The language links save a new preference
 * and reload the page, and the download links stream a file and end the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;

namespace PresentationLayer.Permit
{
    public partial class Templates : System.Web.UI.Page
    {
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }
        public string lang = "";

        Registration empUser = new Registration();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The four download links are registered as full postback controls on every request,
            // since a file written to the response cannot be delivered through an UpdatePanel's
            // partial postback.
            ScriptManager script = ScriptManager.GetCurrent(this.Page);
            script.RegisterPostBackControl(lnkDPolice);
            script.RegisterPostBackControl(lnkDTanesco);
            script.RegisterPostBackControl(lnkAdvg);
            script.RegisterPostBackControl(lnkEng);

            if (!Page.IsPostBack)
            {
                if (Session["Contact"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                else
                {
                    //Language check
                    try
                    {
                        lang = "";

                        // The cast unboxes Session["TID"] and so needs it to hold a long; an
                        // exception here, or anywhere in this block, is swallowed and the rest of
                        // the block is skipped.
                        var registration = empUser.GetLanguage((long)Session["TID"]);
                        if (registration != null)
                        {
                            // The preference is read from the Veh_Reg_No field of the returned
                            // record; a null record leaves lang empty.
                            lang = registration.Veh_Reg_No;
                        }
                        Language_Templates obj = new Language_Templates();
                        Language_Others objOthers = new Language_Others();

                        // Only the exact lowercase value swahili selects Swahili; any other value,
                        // empty included, is treated as English and hides the English link
                        // instead.
                        if (lang == "swahili")
                        {
                            lnkSwahili.Visible = false;

                            if (obj.ValidateTemplates())
                            {
                                var perData = new Language_Templates();
                                perData = obj.GetTemplates();
                                if (perData != null)
                                {
                                    lblTemp.Text = perData.Templates;
                                }
                            }
                        }
                        else
                        {
                            lnkEnglish.Visible = false;
                        }

                        // Link captions change only when the language is Swahili and
                        // ValidateOthers returns true; otherwise the existing captions remain.
                        if (lang == "swahili" && objOthers.ValidateOthers())
                        {
                            var objData = new Language_Others();
                            objData = objOthers.GetOthers();
                            if (objData != null)
                            {
                                lnkDPolice.Text = objData.Police;
                                lnkDTanesco.Text = objData.Tanesco;
                            }
                        }
                    }
                    catch
                    {
                    }
                    //End
                }
            }
        }
        protected void lnkDPolice_Click(object sender, EventArgs e)
        {
            string FilePath = Server.MapPath("~/Uploads/Documents/police.jpg");
            // Clearing first and ending after TransmitFile keeps page markup out of the download,
            // and the octet-stream type with an attachment header makes the browser save the file
            // under the given name rather than display it.
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=Police.jpg");
            Response.TransmitFile(FilePath);
            Response.End();
        }
        protected void lnkDTanesco_Click(object sender, EventArgs e)
        {
            string FilePath = Server.MapPath("~/Uploads/Documents/tanesco.jpg");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=TANESCO.jpg");
            Response.TransmitFile(FilePath);
            Response.End();
        }
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            string FilePath = Server.MapPath("~/Uploads/Documents/Sample_Tangazo.pdf");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=Sample_Tangazo.pdf");
            Response.TransmitFile(FilePath);
            Response.End();
        }
        protected void lnkEng_Click(object sender, EventArgs e)
        {
            string FilePath = Server.MapPath("~/Uploads/Documents/Sample_Tangazo_English.pdf");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=Sample_Tangazo_English.pdf");
            Response.TransmitFile(FilePath);
            Response.End();
        }
        /// <summary>
        /// Saves the preference and redirects rather than updating controls, because the language
        /// is applied only in Page_Load on a first load, which the redirect produces.
        /// </summary>
        protected void lnkEnglish_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "english");
            Response.Redirect("Templates.aspx");
        }
        protected void lnkSwahili_Click(object sender, EventArgs e)
        {
            empUser.UpdateLanguage((long)Session["TID"], "swahili");
            Response.Redirect("Templates.aspx");
        }

    }
}
