/*
 * Builds the side navigation menu for every page that uses this master, as one HTML string whose
 * items depend on the signed-in user's designation kept in session state. Page_Load first turns
 * off browser, proxy and server caching and sends any request without a Designation session value
 * to ~/Default.aspx. It then asks ARights for per-designation module codes and tests one screen
 * label at a time with GetScreen_IND under one of those codes, appending a menu entry or accordion
 * group only when the lookup returns non-null. The Reports groups depend on a separate
 * GetScreen_REP result, and the Dashboard entry is written for everyone who passes the session
 * check. The finished markup is placed in the litDesign literal; the class also exposes the
 * welcome label's text and a link handler that redirects to the employee help pages.
 */
using BusinessLayer.BusinessEntities.Admin;
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace PresentationLayer
{
    public partial class Default1_custom : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Runs on every request, postbacks included, because there is no IsPostBack test, so the
        /// menu is rebuilt from fresh rights lookups each time. A master page is a child control of
        /// its content page, so the content page's own Load handler has already run before the
        /// session check below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The four cache calls together keep any copy of this per-user menu from being reused.
            // Without them, a browser Back button or a shared cache could show a page built for
            // one designation to another user, or to someone whose session has ended.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            // Setting Expires to the current time marks the response as already stale for any
            // cache that ignores the no-cache directive.
            Response.Cache.SetExpires(DateTime.Now);
            // Keeps the ASP.NET output cache from storing the rendered page; since the menu
            // differs by designation, a server-cached copy would be served to users with other
            // rights.
            Response.Cache.SetNoServerCaching();
            // no-store asks browsers and intermediaries not to write the response to disk at all,
            // which goes further than no-cache.
            Response.Cache.SetNoStore();
            String aspxPage = HttpContext.Current.Request.Url.AbsolutePath;
            FileInfo file = new FileInfo(aspxPage);
            string name = file.Name;

            // Receives the entire menu in document order; every Append below adds markup in the
            // exact sequence it will appear, so opening and closing div tags must stay balanced
            // across the conditional blocks.
            StringBuilder content = new StringBuilder();
            //Common file referred by all aspx pages within the project to add menu items (Dynamically)


            if (this.Session["Designation"] == null)
            {
                // A missing Designation means there is no usable session, and every rights lookup
                // below needs that value. Response.Redirect with a single argument ends the
                // response, and the return keeps the rest of the method from running in any case.
                Response.Redirect("~/Default.aspx");
                // Without this return, the ToString call on the next line would be reached with a
                // null session value and throw a NullReferenceException.
                return;
            }
            // The designation string is the only per-user input to the menu: every ARights call
            // below receives it, and the DSE test compares against the same session value.
            string DName = this.Session["Designation"].ToString();
            BusinessLayer.BusinessEntities.Employee.UserDetails UserDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();

            // One ARights instance serves every lookup in this method; each GetScreen call hands
            // back its own ARights result or null, which is what the if tests below inspect.
            ARights Arights = new ARights();

            // The only later use of this object is the null test that guards the Setup group, and
            // a freshly constructed object is never null, so that group is always written.
            Assign assignobj = new Assign();

            // The module codes start empty, so when a module lookup returns null the later
            // GetScreen_IND calls for that module receive an empty string rather than null.
            string MEMP_Code = string.Empty;
            string MREP_Code = string.Empty;
            string MEMP_Trans_Code = string.Empty;
            string MEMP_Flow_Code = string.Empty;
            string MCODE_Screen = string.Empty;
            // Same value as DName; all rights calls pass this name for the designation.
            string USER_DESIGNATION = DName;
            // Reused for every lookup, so each if block tests only the result of the call just
            // before it. Moving a lookup away from its test, or reordering them, would make an
            // item depend on the wrong screen.
            ARights dsscreen;

            // Fetches the admin module row for this designation; its MCode is the code under which
            // all Setup screens are checked.
            dsscreen = Arights.GetScreen_EMP_Admin(USER_DESIGNATION);
            // A null result means the designation has no admin module row; MEMP_Code then stays
            // empty.
            if (dsscreen !=null)
            {
                // MCode is the only member read from the module lookups.
                MEMP_Code = dsscreen.MCode;
                
            }

            // The reports module code is kept here, and only the GetScreen_REP call below receives
            // it.
            dsscreen = Arights.GetScreen_EMP_Reports(USER_DESIGNATION);
            if (dsscreen != null)
            {
                MREP_Code = dsscreen.MCode;

            }

            // The transaction module code is the second argument for most top-level items: Outbox,
            // Assign User, Reconciliation, Assign User (Admin), Audit Trail, Archive, Transporter
            // Activation, Access Rights and Cancel Invoice.
            dsscreen = Arights.GetScreen_EMP_Trans(USER_DESIGNATION);
            if (dsscreen != null)
            {
                MEMP_Trans_Code = dsscreen.MCode;

            }

            // Fetched in the same way as the other codes; within this method the value is stored
            // and not read again.
            dsscreen = Arights.GetScreen_EMP_Flow(USER_DESIGNATION);
            if (dsscreen != null)
            {
                MEMP_Flow_Code = dsscreen.MCode;

            }

            Arights.GetScreen_EMP(USER_DESIGNATION, MEMP_Code);

            // A single non-null result here writes both the Reports and the Monthly Reports
            // accordions near the end; none of their child links has its own check.
            ARights dsreport = Arights.GetScreen_REP(USER_DESIGNATION, MREP_Code);

            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Outbox");

            // Outer wrapper for the whole menu, closed by the final Append before the literal is
            // set. The data-kt-scroll attributes are read by the theme's client script; the
            // activate value turns scrolling off by default and on at the lg breakpoint, with
            // height and offset computed from the listed logo and footer elements.
            content.Append("<div class= 'menu-fit hover-scroll-y me-lg-n5 pe-lg-5' id='kt_aside_menu_wrapper' data-kt-scroll='true' data-kt-scroll-activate='{default: false, lg: true}' data-kt-scroll-height='auto' data-kt-scroll-wrappers='#kt_aside_menu' data-kt-scroll-offset='20px' data-kt-scroll-dependencies='#kt_aside_logo, #kt_aside_footer'>");
            // The Dashboard entry sits outside every rights check, so every user with a
            // Designation in session sees it first.
            content.Append("<div class='menu-item'>");
            content.Append("<a class='menu-link' href='Dashboard.aspx'>");
            content.Append("<span class='menu-icon'>");
            content.Append("<span class='svg-icon svg-icon-3'>");
            // A 24 by 24 icon made of four rounded-square paths, three drawn at 0.25 opacity; the
            // identical markup is repeated for the Employees Inbox and Outbox entries.
            content.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
            content.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A' />");
            content.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A' />");
            content.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A' />");
            content.Append("<path  d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A' />");
            content.Append("</svg>");
            content.Append("</span>");
            content.Append("</span>");
            // The menu-title span supplies the visible label; the href on the anchor above it is
            // the page the entry opens.
            content.Append("<span class='menu-title'>Dashboard</span>");
            content.Append("</a>");
            content.Append("</div>");

           // Shown only when the designation is exactly DSE; C# string equality is ordinal and
           // case-sensitive, so a value such as dse or DSE with trailing spaces does not match. No
           // ARights lookup is involved for this item.
           if (this.Session["Designation"].ToString() == "DSE")
            {
                // Single-link menu items follow the same shape: a menu-item div holding an anchor,
                // an icon span with an inline SVG, and a title span.
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='ViewEmpApp.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                content.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                content.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A' />");
                content.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A' />");
                content.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A' />");
                content.Append("<path  d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Employees Inbox</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // Outbox depends on the screen label Outbox under the transaction module code; only
            // whether the call returns non-null matters, as no field of the result is read.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Outbox");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='Outbox.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                content.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                content.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A' />");
                content.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A' />");
                content.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A' />");
                content.Append("<path  d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Outbox</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // This right and the Assign User (Admin) right below are checked independently, so a
            // designation holding both gets two entries that open different pages, AssignUser.aspx
            // and AssignUsers.aspx.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Assign User");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='AssignUser.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                // This user-check icon uses a 512 by 512 viewBox, while the grid icons use 24 by
                // 24; the svg-icon-3 wrapper class sizes both the same way on screen.
                content.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                content.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Assign User</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // Reconciliation opens Reconci.aspx and uses the handshake icon; its check is under
            // the transaction code like the entries around it.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Reconciliation");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='Reconci.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                content.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='handshake' class='svg-inline--fa fa-handshake fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 640 512'>");
                content.Append("<path fill='currentColor' d='M434.7 64h-85.9c-8 0-15.7 3-21.6 8.4l-98.3 90c-.1.1-.2.3-.3.4-16.6 15.6-16.3 40.5-2.1 56 12.7 13.9 39.4 17.6 56.1 2.7.1-.1.3-.1.4-.2l79.9-73.2c6.5-5.9 16.7-5.5 22.6 1 6 6.5 5.5 16.6-1 22.6l-26.1 23.9L504 313.8c2.9 2.4 5.5 5 7.9 7.7V128l-54.6-54.6c-5.9-6-14.1-9.4-22.6-9.4zM544 128.2v223.9c0 17.7 14.3 32 32 32h64V128.2h-96zm48 223.9c-8.8 0-16-7.2-16-16s7.2-16 16-16 16 7.2 16 16-7.2 16-16 16zM0 384h64c17.7 0 32-14.3 32-32V128.2H0V384zm48-63.9c8.8 0 16 7.2 16 16s-7.2 16-16 16-16-7.2-16-16c0-8.9 7.2-16 16-16zm435.9 18.6L334.6 217.5l-30 27.5c-29.7 27.1-75.2 24.5-101.7-4.4-26.9-29.4-24.8-74.9 4.4-101.7L289.1 64h-83.8c-8.5 0-16.6 3.4-22.6 9.4L128 128v223.9h18.3l90.5 81.9c27.4 22.3 67.7 18.1 90-9.3l.2-.2 17.9 15.5c15.9 13 39.4 10.5 52.3-5.4l31.4-38.6 5.4 4.4c13.7 11.1 33.9 9.1 45-4.7l9.5-11.7c11.2-13.8 9.1-33.9-4.6-45.1z' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Reconciliation</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // The admin variant of Assign User, again checked under the transaction code rather
            // than the admin code.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Assign User (Admin)");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='AssignUsers.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                content.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                content.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Assign User (Admin)</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // The Setup group is written whenever this test passes, so a designation with none of
            // the child rights below still gets a Setup header over an empty sub-list.
            if (assignobj !=null)
            {
                // data-kt-menu-trigger set to click makes the theme script expand or collapse this
                // accordion when its header is clicked; the menu-arrow span at the end of the
                // header shows that toggle.
                content.Append("<div data-kt-menu-trigger='click' class='menu-item menu-accordion'>");
                content.Append("<span class='menu-link'><span class='menu-icon'><span class='svg-icon svg-icon-3'><svg width='24px' height='24px' viewBox='0 0 24 24' version='1.1' xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink'><g id='Stockholm-icons-/-General-/-Settings-2' stroke='none' stroke-width='1' fill='none' fill-rule='evenodd'><rect id='bound' x='0' y='0' width='24' height='24'></rect><path d='M5,8.6862915 L5,5 L8.6862915,5 L11.5857864,2.10050506 L14.4852814,5 L19,5 L19,9.51471863 L21.4852814,12 L19,14.4852814 L19,19 L14.4852814,19 L11.5857864,21.8994949 L8.6862915,19 L5,19 L5,15.3137085 L1.6862915,12 L5,8.6862915 Z M12,15 C13.6568542,15 15,13.6568542 15,12 C15,10.3431458 13.6568542,9 12,9 C10.3431458,9 9,10.3431458 9,12 C9,13.6568542 10.3431458,15 12,15 Z' id='Combined-Shape' fill='#000000'></path></g></svg></span><!--end::Svg Icon--></span><span class='menu-title'>Setup</span><span class='menu-arrow'></span></span>");

                // Container for the collapsible child links; it and the accordion div above are
                // both closed just before the Audit Trail section.
                content.Append("<div class='menu-sub menu-sub-accordion menu-active-bg'>");

                // Unlike the top-level entries, every Setup child is checked under MEMP_Code, the
                // admin module code. The label checked is Category, while the text shown is
                // Dimensions Category.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Category");
                if (dsscreen != null)
                {
                    // Child links use a bullet dot instead of an SVG icon and are written as one
                    // string each.
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupCategory.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Dimensions Category</span></a></div>");
                }

                // Cargo and Cargo by Weight are separate rights, so either can appear without the
                // other.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Cargo");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupCargo.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Cargo</span></a></div>");
                }

                // Each child link below needs its own non-null lookup; the order of these blocks
                // is the order the links appear in the sub-menu.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Department");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupDept.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Department</span></a></div>");
                }

                // Designation here is a screen label for the setup page, unrelated to the session
                // value passed as the first argument.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Designation");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupDesignation.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Designation</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Groups");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupGroups.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Groups</span></a></div>");
                }

                // Opens SetupWeight.aspx and is independent of the Cargo right checked above.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Cargo by Weight");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupWeight.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Cargo by Weight</span></a></div>");
                }

                // Permitted Overhang opens SetupOverHang.aspx.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Permitted Overhang");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupOverHang.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permitted Overhang</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Notifications");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupNotify.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Notifications</span></a></div>");
                }

                // Axles Configuration, and the two overload fee entries after it, are three
                // separate rights checks.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Axles Configuration");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupAxles.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Axles Configuration</span></a></div>");
                }

                // Fee for axle overloads, opening SetupOLA.aspx; the GVM variant below has its own
                // right and page.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Overload Fee for Axles");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupOLA.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Overload Fee for Axles</span></a></div>");
                }

                // Overload fee based on GVM, opening SetupOLGVM.aspx.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Overload Fee for GVM");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupOLGVM.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Overload Fee for GVM</span></a></div>");
                }

                // Permit Vehicle and Escort Vehicle below each open their own setup page and have
                // separate checks.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Permit Vehicle");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupPermitV.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Vehicle</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Escort Vehicle");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupEscortV.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Escort Vehicle</span></a></div>");
                }

                // One right, Users, writes two links: the general user setup page and the
                // Weighbridge/Police Users page. No separate check exists for the second link.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Users");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupUser.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Users</span></a></div>");
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupWP.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Weighbridge/Police Users</span></a></div>");

                }

                // Permit Fee, Permit Surcharge, Invoice Validity and Permit Validity follow, each
                // with its own check against the admin code.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Permit Fee");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupFee.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Fee</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Permit Surcharge");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupSurcharge.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Surcharge</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Invoice Validity");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupInvoice.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Invoice Validity</span></a></div>");
                }

                // The label is Permit Validity but the page opened is SetupDays.aspx.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Permit Validity");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupDays.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Validity</span></a></div>");
                }

                // TANESCO Height is looked up and shown under this exact label; the Audit Trail
                // group has a matching AuditHeight.aspx link.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "TANESCO Height");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupHeight.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>TANESCO Height</span></a></div>");
                }

                // Email Text and SMS Text each open a text template setup page and are checked
                // separately.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Email Text");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupEText.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Email Text</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "SMS Text");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupSText.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>SMS Text</span></a></div>");
                }

                // SMTP Settings and SMS Settings below are separate rights, so one can be granted
                // without the other.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "SMTP Settings");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupSMTP.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>SMTP Settings</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "SMS Settings");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupSMS.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>SMS Settings</span></a></div>");
                }

                // Terms of Use opens SetupTText.aspx; Language after it is the last Setup child.
                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Terms of Use");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupTText.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Terms of Use</span></a></div>");
                }

                dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Code, "Language");
                if (dsscreen != null)
                {
                    content.Append("<div class='menu-item'><a class='menu-link' href='SetupLanguage.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Language</span></a></div>");
                }

                // Closes the sub-list opened at the menu-sub div and then the Setup accordion
                // item; removing either would nest every later entry inside Setup.
                content.Append("</div>");
                content.Append("</div>");
            }

            // One right, Audit Trail under the transaction code, writes the whole audit group;
            // none of its child links is checked on its own.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Audit Trail");
            if (dsscreen != null)
            {
                content.Append("<div data-kt-menu-trigger='click' class='menu-item menu-accordion'>");
                // The header uses svg-icon-5, a different size class from the svg-icon-3 used by
                // most other headers, and carries the menu-arrow span that marks it as
                // collapsible.
                content.Append("<span class='menu-link'><span class='menu-icon'><span class='svg-icon svg-icon-5'><svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='check-double' class='svg-inline--fa fa-check-double fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'><path fill='currentColor' d='M505 174.8l-39.6-39.6c-9.4-9.4-24.6-9.4-33.9 0L192 374.7 80.6 263.2c-9.4-9.4-24.6-9.4-33.9 0L7 302.9c-9.4 9.4-9.4 24.6 0 34L175 505c9.4 9.4 24.6 9.4 33.9 0l296-296.2c9.4-9.5 9.4-24.7.1-34zm-324.3 106c6.2 6.3 16.4 6.3 22.6 0l208-208.2c6.2-6.3 6.2-16.4 0-22.6L366.1 4.7c-6.2-6.3-16.4-6.3-22.6 0L192 156.2l-55.4-55.5c-6.2-6.3-16.4-6.3-22.6 0L68.7 146c-6.2 6.3-6.2 16.4 0 22.6l112 112.2z'></path></svg></span></span><span class='menu-title'>Audit Trail</span><span class='menu-arrow'></span></span>");

                // All of the audit links below go inside this sub-list container.
                content.Append("<div class='menu-sub menu-sub-accordion menu-active-bg'>");

                // Twenty-four audit links follow in fixed order, from Axles down to Assign User;
                // any user who holds the Audit Trail right sees all of them.
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditAxles.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Axles</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditAxleOverload.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Axles Overload</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditGVMOverload.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>GVM Overload</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditCategory.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Categories</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditDept.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Departments</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditDays.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Days</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditFee.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Fees</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditHeight.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>TANESCO Height</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditPVehicles.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Vehicles</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditEVehicles.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Escort Vehicles</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditPermit.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Details</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditPermitInvoice.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Invoice</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditPayment.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Payment</span></a></div>");
                // The three log pages for admins, employees and transporters are listed among the
                // audit entries and share the same single right.
                content.Append("<div class='menu-item'><a class='menu-link' href='AdminLogs.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Admin Logs</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='EmpLogs.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Employee Logs</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='TransLogs.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Transporter Logs</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditSText.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>SMS Text</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditEText.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Email Text</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditTUse.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Terms of Use</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditCNames.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Cargo Names</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditIVDays.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Invoice Valid Days</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditSMTP.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>SMTP Settings</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditSRate.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permit Surcharge</span></a></div>");
                // Last audit link; Assign User here opens AuditAUser.aspx, not the assignment page
                // itself.
                content.Append("<div class='menu-item'><a class='menu-link' href='AuditAUser.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Assign User</span></a></div>");
                // Closes the audit sub-list.
                content.Append("</div>");

                // Closes the Audit Trail accordion item.
                content.Append("</div>");
            }

            // Depends on the GetScreen_REP result fetched earlier with the reports module code,
            // not on a GetScreen_IND lookup, and writes two sibling accordion groups.
            if (dsreport != null)
            {
                // Reports accordion item; the header and sub-list below follow the same structure
                // as the Setup group.
                content.Append("<div data-kt-menu-trigger='click' class='menu-item menu-accordion'>");
                content.Append("<span class='menu-link'><span class='menu-icon'><span class='svg-icon svg-icon-3'><svg width=.'4px' height='24px' viewBox='0 0 24 24' version='1.1' xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink'><g id='Stockholm-icons-/-Shopping-/-Chart-bar3' stroke='none' stroke-width='1' fill='none' fill-rule='evenodd'><rect id='bound' x='0' y='0' width='24' height='24'></rect><rect id='Rectangle-62-Copy' fill='#000000' opacity='0.3' x='7' y='4' width='3' height='13' rx='1.5'></rect><rect id='Rectangle-62-Copy-2' fill='#000000' opacity='0.3' x='12' y='9' width='3' height='8' rx='1.5'></rect><path d='M5,19 L20,19 C20.5522847,19 21,19.4477153 21,20 C21,20.5522847 20.5522847,21 20,21 L4,21 C3.44771525,21 3,20.5522847 3,20 L3,4 C3,3.44771525 3.44771525,3 4,3 C4.55228475,3 5,3.44771525 5,4 L5,19 Z' id='Path-95' fill='#000000' fill-rule='nonzero'></path><rect id='Rectangle-62-Copy-4' fill='#000000' opacity='0.3' x='17' y='11' width='3' height='6' rx='1.5'></rect></g></svg></span></span><span class='menu-title'>Reports</span><span class='menu-arrow'></span></span>");

               
                // Eight report links follow with no per-item check.
                content.Append("<div class='menu-sub menu-sub-accordion menu-active-bg'>");

                // The Daily Transaction and Abnormal/Wide Load Permit entries here and in the
                // monthly group share labels but open different pages.
                content.Append("<div class='menu-item'><a class='menu-link' href='OptReports1.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Daily Transaction</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='OptReportsAB1.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Abnormal/Wide Load Permit</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='OptReportsP.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Permits Issued</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='Pay_Reports1.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Payment Report</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='Pay_ReportsM.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Monthly Report</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='Pay_ReportsI1.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Invoice</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='WB_Report.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Weighbridge Verification</span></a></div>");
                // Dynamic Reports opens SetupQuery.aspx, a page whose name begins with Setup but
                // which is listed under Reports.
                content.Append("<div class='menu-item'><a class='menu-link' href='SetupQuery.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Dynamic Reports</span></a></div>");

                // These two closes end the Reports sub-list and its accordion before the Monthly
                // Reports group starts as a sibling.
                content.Append("</div>");
                content.Append("</div>");


                // The Monthly Reports accordion reuses the Reports header markup with a different
                // title and is gated by the same dsreport test.
                content.Append("<div data-kt-menu-trigger='click' class='menu-item menu-accordion'>");
                content.Append("<span class='menu-link'><span class='menu-icon'><span class='svg-icon svg-icon-3'><svg width=.'4px' height='24px' viewBox='0 0 24 24' version='1.1' xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink'><g id='Stockholm-icons-/-Shopping-/-Chart-bar3' stroke='none' stroke-width='1' fill='none' fill-rule='evenodd'><rect id='bound' x='0' y='0' width='24' height='24'></rect><rect id='Rectangle-62-Copy' fill='#000000' opacity='0.3' x='7' y='4' width='3' height='13' rx='1.5'></rect><rect id='Rectangle-62-Copy-2' fill='#000000' opacity='0.3' x='12' y='9' width='3' height='8' rx='1.5'></rect><path d='M5,19 L20,19 C20.5522847,19 21,19.4477153 21,20 C21,20.5522847 20.5522847,21 20,21 L4,21 C3.44771525,21 3,20.5522847 3,20 L3,4 C3,3.44771525 3.44771525,3 4,3 C4.55228475,3 5,3.44771525 5,4 L5,19 Z' id='Path-95' fill='#000000' fill-rule='nonzero'></path><rect id='Rectangle-62-Copy-4' fill='#000000' opacity='0.3' x='17' y='11' width='3' height='6' rx='1.5'></rect></g></svg></span></span><span class='menu-title'>Monthly Reports</span><span class='menu-arrow'></span></span>");


                // Four monthly report links follow, again with no per-item check.
                content.Append("<div class='menu-sub menu-sub-accordion menu-active-bg'>");

                // The monthly pages end in M, such as OptReportsM.aspx, matching the daily-group
                // entries with the same labels.
                content.Append("<div class='menu-item'><a class='menu-link' href='OptReportsM.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Daily Transaction</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='OptReportsABM.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Abnormal/Wide Load Permit</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='Pay_ReportsMM.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Payment Report</span></a></div>");
                content.Append("<div class='menu-item'><a class='menu-link' href='Pay_ReportsIM.aspx'><span class='menu-bullet'><span class='bullet bullet-dot'></span></span><span class='menu-title'>Invoice</span></a></div>");

                // Closes the Monthly Reports sub-list and accordion inside the dsreport block, so
                // both groups appear or neither does.
                content.Append("</div>");
                content.Append("</div>");
            }

            // Archive and the three entries after it return to single top-level links checked
            // under the transaction code.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Archive");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='Archive.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                // This icon wraps its shapes in a g element with no fill, so each child sets its
                // own fill and opacity.
                content.Append("<svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' width='24' height='24' viewBox='0 0 24 24' version='1.1'>");
                // The polygon covers the 24 by 24 area and has no fill of its own.
                content.Append("<g stroke='none' stroke-width='1' fill='none' fill-rule='evenodd'><polygon points='0 0 24 0 24 24 0 24' />");
                content.Append("<path d='M5,3 L6,3 C6.55228475,3 7,3.44771525 7,4 L7,20 C7,20.5522847 6.55228475,21 6,21 L5,21 C4.44771525,21 4,20.5522847 4,20 L4,4 C4,3.44771525 4.44771525,3 5,3 Z M10,3 L11,3 C11.5522847,3 12,3.44771525 12,4 L12,20 C12,20.5522847 11.5522847,21 11,21 L10,21 C9.44771525,21 9,20.5522847 9,20 L9,4 C9,3.44771525 9.44771525,3 10,3 Z' fill='#000000'  />");
                content.Append("<rect fill='#000000' opacity='0.3' transform='translate(17.825568, 11.945519) rotate(-19.000000) translate(-17.825568, -11.945519)' x='16.3255682' y='2.94551858' width='3' height='18' rx='1' />");
                content.Append("</g>");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Archive</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // The Transporter Activation entry opens ActEmail.aspx and reuses the user-check icon
            // from the Assign User entries.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Transporter Activation");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='ActEmail.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                content.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                content.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Transporter Activation</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // Access Rights opens Access_Rights.aspx and uses a user-lock icon with a 640 by 512
            // viewBox.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Access Rights");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='Access_Rights.aspx'>");
                content.Append("<span class='menu-icon'>");
                content.Append("<span class='svg-icon svg-icon-3'>");
                content.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-lock' class='svg-inline--fa fa-user-lock fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 640 512'>");
                content.Append("<path fill='currentColor' d='M224 256A128 128 0 1 0 96 128a128 128 0 0 0 128 128zm96 64a63.08 63.08 0 0 1 8.1-30.5c-4.8-.5-9.5-1.5-14.5-1.5h-16.7a174.08 174.08 0 0 1-145.8 0h-16.7A134.43 134.43 0 0 0 0 422.4V464a48 48 0 0 0 48 48h280.9a63.54 63.54 0 0 1-8.9-32zm288-32h-32v-80a80 80 0 0 0-160 0v80h-32a32 32 0 0 0-32 32v160a32 32 0 0 0 32 32h224a32 32 0 0 0 32-32V320a32 32 0 0 0-32-32zM496 432a32 32 0 1 1 32-32 32 32 0 0 1-32 32zm32-144h-64v-80a32 32 0 0 1 64 0z' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Access Rights</span>");
                content.Append("</a>");
                content.Append("</div>");
            }


            // Cancel Invoice is the last conditional entry, so it always appears at the bottom of
            // the menu when granted.
            dsscreen = Arights.GetScreen_IND(USER_DESIGNATION, MEMP_Trans_Code, "Cancel Invoice");
            if (dsscreen != null)
            {
                content.Append("<div class='menu-item'>");
                content.Append("<a class='menu-link' href='CancelInvoice.aspx'>");
                content.Append("<span class='menu-icon'>");
                // Uses svg-icon-5 like the Audit Trail header, unlike the svg-icon-3 of the other
                // top-level entries.
                content.Append("<span class='svg-icon svg-icon-5'>");
                content.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                content.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z' />");
                content.Append("</svg>");
                content.Append("</span>");
                content.Append("</span>");
                content.Append("<span class='menu-title'>Cancel Invoice</span>");
                content.Append("</a>");
                content.Append("</div>");
            }

            // Closes the outer scroll wrapper opened before the Dashboard entry; every conditional
            // block above must leave its own divs balanced for this to match.
            content.Append("</div>");
            // A Literal in its default mode writes its Text into the page as given, so the built
            // string becomes live HTML in place of the litDesign control on every page using this
            // master.
            litDesign.Text = content.ToString();
        }

        /// <summary>
        /// Gives pages that hold a reference to this master read and write access to the welcome
        /// label's text without reaching the protected lblwcome control directly.
        /// </summary>
        public string lbl_User
        {
            // Returns whatever the label currently holds, which is its markup value or the last
            // value set in this request.
            get { return lblwcome.Text; }
            // The value is stored on the label for this request's rendering.
            set { lblwcome.Text = value; }
        }

        /// <summary>
        /// Click handler for the help link; it sends the browser to the introduction page under
        /// ~/Help/Employee instead of rendering the current page again.
        /// </summary>
        protected void lnkUguide_Click(object sender, EventArgs e)
        {
            string userguidepath = Server.MapPath("~/Help/Employee/Login.html");

            // Clears any output already buffered so the response to this click contains only the
            // redirect.
            Response.Clear();
            // The tilde path is resolved against the application root, so the link works from any
            // page that uses this master, whatever its folder.
            Response.Redirect("~/Help/Employee/Introduction.html");
            Response.End();
        }
    }
}
