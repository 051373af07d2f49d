/*
 * Serves a stored cargo drawing to the logged-in transporter. Three query-string values (permit
 * ID, upload subfolder and file name) are decoded with Utility.DecodeFrom64, and any missing or
 * undecodable value redirects to Dashboard.aspx. The permit is then loaded, ownership and file
 * name are checked against it, and the resolved path is confined to the Uploads folder before the
 * bytes are written inline.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer;
using BusinessLayer.Common;
using System.IO;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Permit
{
    public partial class ViewDownload : System.Web.UI.Page
    {
        /// <summary>
        /// Gives typed access to the master page; the cast throws if the page uses a master of
        /// another type.
        /// </summary>
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            string type = "";
            string strFile = "";
            long pID = 0;
            try
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // The decoded text must be numeric; otherwise the conversion throws and the
                    // catch below redirects to Dashboard.aspx.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }

                if (!string.IsNullOrEmpty(Request.QueryString["type"]))
                {
                    type = Utility.DecodeFrom64(Request.QueryString["type"]);
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }

                if (!string.IsNullOrEmpty(Request.QueryString["file"]))
                {
                    strFile = Utility.DecodeFrom64(Request.QueryString["file"]);
                }
                else
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }

            try
            {
                NewPermit obj = new NewPermit();
                var amendkebs = obj.GePDetails(pID);
                // The file is sent only if the permit exists, its Transporter_ID matches the
                // session TID as text, and the requested name equals the stored Cargo_Drawings
                // value.
                if (amendkebs != null && Convert.ToString(amendkebs.Transporter_ID) == Session["TID"].ToString() && strFile == amendkebs.Cargo_Drawings)
                {
                    string uploadsRoot = Path.GetFullPath(Server.MapPath("~/Uploads/"));
                    // The trailing separator makes the prefix test match whole folders, so
                    // "...\UploadsX\a.pdf" does not pass as inside "...\Uploads\".
                    if (!uploadsRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        uploadsRoot += Path.DirectorySeparatorChar;
                    }
                    string strPath = Server.MapPath("~/Uploads/" + type + "/");
                    string fullPath = Path.GetFullPath(strPath + strFile);
                    // GetFullPath resolves ".." in either type or file, so a path leaving Uploads
                    // fails here and nothing is sent.
                    if (!fullPath.StartsWith(uploadsRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                    Response.Clear();
                    // If no content type is stored, the cleared response gets no file.
                    if (amendkebs.Drawings_CT != null)
                    {
                        Response.ContentType = amendkebs.Drawings_CT;
                        Response.AddHeader("content-disposition", "inline;filename=" + strFile);
                        // A missing file throws here, and the empty catch swallows it.
                        byte[] hurr = System.IO.File.ReadAllBytes(fullPath);
                        Response.BinaryWrite(hurr);
                        Response.End();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
