/*
 * Builds the side menu for every page that uses this master page and turns off caching of the
 * response. On each request, postbacks included, Page_Load reads a notification count, redirects
 * to the login page when Session["TID"] is empty, and looks up a language string for that id. It
 * then writes eight menu items as raw HTML into the litDesign literal. The menu titles come from a
 * Language_Menu record when the language string is "swahili" and that record validates and loads;
 * otherwise fixed English titles are used. A link handler sends the visitor to a help page, and
 * lbl_User gives outside code access to the welcome label.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Transporter;
using System.Text;
using System.Collections.Generic;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer
{
    public partial class Default1 : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Runs after the Load handler of the content page, because the master page is a child
        /// control of that page. So a content page's own Page_Load has already run before this
        /// session check and redirect. The method makes one StringBuilder, fills it down exactly
        /// one of three paths (localized titles, English fallback after a failed load, plain
        /// English), and assigns it to litDesign at the end. There is no IsPostBack check, so the
        /// notification query and the menu rebuild repeat on every postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The four cache settings work as a group so that neither the browser nor any proxy
            // reuses a copy of this page. Each visit therefore reaches the server, which repeats
            // the session check and redraws the notice count. Because a master page shares the
            // Response with its content page, these headers apply to every page built on this
            // master.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            // Sets the expiry to the current server time, so a client that honours Expires treats
            // the page as already stale when it arrives.
            Response.Cache.SetExpires(System.DateTime.Now);
            // Keeps ASP.NET output caching on the server from storing this response. Without it,
            // one visitor's rendered menu could be served to another.
            Response.Cache.SetNoServerCaching();
            // Adds the no-store directive, which asks browsers and intermediaries not to keep the
            // response on disk at all. That is stronger than no-cache, which only forces a check
            // with the server.
            Response.Cache.SetNoStore();

            // Holds the language string. It stays empty when GetLanguage returns null, and an
            // empty value sends the code down the plain English branch further on.
            string str = "";
            // The count of notifications shown beside the Notice item. It is a long, but it is
            // only ever filled from List.Count, so it holds a non-negative int.
            long N_Count = 0;
          
            // Used only for the GetLanguage lookup below. The Registration it returns is a
            // separate object.
            Registration objReg = new Registration();
            // Source of the localized menu titles. ValidateMenu and GetMenuDetails are called only
            // on the "swahili" path.
            Language_Menu objMenu = new Language_Menu();
            // Used only inside the "swahili" check below, where ValidateOthers must pass before
            // GetOthers is called.
            Language_Others objOthers = new Language_Others();
            NewPermit objNewPermit = new NewPermit();

            // The notification lookup runs before the session check, so it also runs for visitors
            // who are about to be redirected. GNotifiy takes no argument, so the session user does
            // not go into this call.
            Notifi objNot = new Notifi();
            List<Notifi> lstNot = objNot.GNotifiy();
            // A null list and an empty list both leave N_Count at 0, and both produce the plain
            // "Notice" title with no badge.
            if (lstNot != null)
            {
                // For example, a list of 3 entries sets N_Count to 3, and the Notice item later
                // reads "Notice" followed by the blinking image and "(3)".
                N_Count = lstNot.Count;
            };

            
            // Session["TID"] must hold a boxed long. If it is missing, the visitor is sent to the
            // login page. If it holds another type, such as an int, the cast throws
            // InvalidCastException. That exception stops the master page and every content page
            // that uses it.
            if (Session["TID"] == null)
            {
                // The single-argument Response.Redirect ends the response. So for a visitor
                // without TID, litDesign is never filled and no menu markup is written. The return
                // keeps the code below from using the missing id if the redirect does not stop
                // execution.
                Response.Redirect("~/Default.aspx");
                return;
            }
            // GetLanguage is keyed by the long held in Session["TID"]. The language string is read
            // from the Veh_Reg_No property of the record it returns.
            Registration objlanguage = objReg.GetLanguage((long)Session["TID"]);
            // A null record leaves str as the empty string, which selects the English menu.
            if (objlanguage != null)
            {
                // If Veh_Reg_No is null, str becomes null. Both "swahili" comparisons then return
                // false without throwing, and the English menu is used.
                str = objlanguage.Veh_Reg_No;
            }
            // String == compares ordinal and case-sensitive, so "Swahili" or "swahili " with a
            // trailing space does not match and gets the English menu. The same literal is tested
            // again when the menu is built, so both tests must change together.
            if (str == "swahili")
            {
                //Others
                if (objOthers.ValidateOthers())
                {
                    objOthers.GetOthers();
                }
            }



            // Collects the menu markup for all branches. Nothing is written to the page until its
            // contents go into litDesign at the end.
            StringBuilder sb = new StringBuilder();

            // The && short-circuits, so ValidateMenu runs only for "swahili". The else branch
            // therefore covers two cases: any other language, and "swahili" with a menu that fails
            // validation. A third case, a validated menu whose details come back null, is handled
            // inside this block.
            if (str == "swahili" && objMenu.ValidateMenu())
            {
                    // The object returned here, not objMenu itself, supplies the localized titles:
                    // Dashboard, Inbox, Apermit, UApplications, VPdata, Archive and Templates.
                    Language_Menu objmenu = objMenu.GetMenuDetails();
                    // When GetMenuDetails returns null, the else part below writes the same eight
                    // items with English titles. So the user always gets a full menu, even if
                    // loading the localized titles fails.
                    if (objmenu != null)
                    {
                        // The Notice title is the literal English word "Notice" in all three
                        // branches. Only the badge depends on data.
                        if (N_Count == 0)
                        {
                            // Every item in all three branches has the same nesting:
                            // div.menu-item, then a.menu-link, then an icon span holding an inline
                            // SVG, then span.menu-title. A change to this structure has to be
                            // repeated in each copy.
                            sb.Append("<div class='menu-item'>");
                            // Like the other menu links, this href is relative. The browser
                            // resolves it against the folder of the content page being shown, not
                            // against the folder of this master page.
                            sb.Append("<a class='menu-link' href='SetupNotify.aspx'>");
                            sb.Append("<span class='menu-icon'>");
                            sb.Append("<span class='svg-icon svg-icon-5'>");
                            sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                            sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                            sb.Append("</svg>");
                            sb.Append("</span>");
                            sb.Append("</span>");
                            sb.Append("<span class='menu-title'>Notice</span>");
                            sb.Append("</a>");
                            sb.Append("</div>");
                        }
                        else
                        {
                            // Taken when at least one notification exists. The item is the same as
                            // the zero case except for the title.
                            sb.Append("<div class='menu-item'>");
                            sb.Append("<a class='menu-link' href='SetupNotify.aspx'>");
                            sb.Append("<span class='menu-icon'>");
                            sb.Append("<span class='svg-icon svg-icon-5'>");
                            sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                            sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                            sb.Append("</svg>");
                            sb.Append("</span>");
                            sb.Append("</span>");
                            // The badge image path starts with a slash, so it resolves from the
                            // site root whatever the page's folder. N_Count is turned into a
                            // number by string concatenation: a count of 12 gives "(12)".
                            sb.Append("<span class='menu-title'>Notice <img src='/Images/new_blink.gif' /> (" + N_Count + ")</span>");
                            sb.Append("</a>");
                            sb.Append("</div>");
                        }

                      
                       
                        // The Dashboard item uses the same icon markup here and in the other two
                        // branches. Only the title text differs.
                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Dashboard.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                        sb.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A'/>");
                        sb.Append("<path d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A'/>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // The localized Dashboard text is appended into the title span as it
                        // stands. It is the only part of this item that changes between languages.
                        sb.Append("<span class='menu-title'>" + objmenu.Dashboard + "</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");


                        // The Inbox item uses the same four-path icon as the Dashboard item.
                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Inbox.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                        sb.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A'/>");
                        sb.Append("<path d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A'/>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // Localized Inbox title taken from the loaded menu record.
                        sb.Append("<span class='menu-title'>" + objmenu.Inbox + "</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");


                        sb.Append("<div class='menu-item'>");
                        // This item does not navigate. The click calls OpenPopupWindow, a
                        // client-side function that must exist in the rendered page. Because the
                        // handler does not cancel the click, the '#' href is also followed, which
                        // leaves the browser on the current page.
                        sb.Append("<a class='menu-link' href='#' onclick='OpenPopupWindow()'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // The Apply Permit title comes from the property named Apermit.
                        sb.Append("<span class='menu-title'>" + objmenu.Apermit + "</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");


                        sb.Append("<div class='menu-item'>");
                        // The title shown for EditApplications.aspx comes from UApplications.
                        sb.Append("<a class='menu-link' href='EditApplications.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // Swapping properties here would only change labels, not targets, because
                        // each href is a fixed string next to its title.
                        sb.Append("<span class='menu-title'>" + objmenu.UApplications + "</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");

                        sb.Append("<div class='menu-item'>");
                        // UpdateInfo.aspx is labelled from the property VPdata, as the English
                        // branches label it "View Personal Data".
                        sb.Append("<a class='menu-link' href='UpdateInfo.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        sb.Append("<span class='menu-title'>" + objmenu.VPdata + "</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");





                        // The Archive icon is a full SVG document on one appended line, unlike the
                        // other items, which build it across several Append calls.
                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Archive.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' width='24' height='24' viewBox='0 0 24 24' version='1.1'><g stroke='none' stroke-width='1' fill='none' fill-rule='evenodd'><polygon points='0 0 24 0 24 24 0 24'></polygon><path d='M5,3 L6,3 C6.55228475,3 7,3.44771525 7,4 L7,20 C7,20.5522847 6.55228475,21 6,21 L5,21 C4.44771525,21 4,20.5522847 4,20 L4,4 C4,3.44771525 4.44771525,3 5,3 Z M10,3 L11,3 C11.5522847,3 12,3.44771525 12,4 L12,20 C12,20.5522847 11.5522847,21 11,21 L10,21 C9.44771525,21 9,20.5522847 9,20 L9,4 C9,3.44771525 9.44771525,3 10,3 Z' fill='#000000' ></path><rect fill='#000000' opacity='0.3' transform='translate(17.825568, 11.945519) rotate(-19.000000) translate(-17.825568, -11.945519)' x='16.3255682' y='2.94551858' width='3' height='18' rx='1'></rect></g></svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // Localized Archive title.
                        sb.Append("<span class='menu-title'>" + objmenu.Archive + "</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");




                        // The Templates item reuses the icon markup of the Notice item, which has
                        // data-icon='ban'.
                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Templates.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-5'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // Last item of the localized menu. After it, control skips the fallback
                        // part and reaches the litDesign assignment.
                        sb.Append("<span class='menu-title'>" + objmenu.Templates + "</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");

                    }
                    else
                    {


                        // Fallback inside the "swahili" path for a menu that validated but whose
                        // details came back null. From here on it matches the plain English branch
                        // below item for item.
                        if (N_Count == 0)
                        {
                            sb.Append("<div class='menu-item'>");
                            sb.Append("<a class='menu-link' href='SetupNotify.aspx'>");
                            sb.Append("<span class='menu-icon'>");
                            sb.Append("<span class='svg-icon svg-icon-5'>");
                            sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                            sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                            sb.Append("</svg>");
                            sb.Append("</span>");
                            sb.Append("</span>");
                            sb.Append("<span class='menu-title'>Notice</span>");
                            sb.Append("</a>");
                            sb.Append("</div>");
                        }
                        else
                        {
                            // Same badge rule as before: any count above zero adds the image and
                            // the count in brackets.
                            sb.Append("<div class='menu-item'>");
                            sb.Append("<a class='menu-link' href='SetupNotify.aspx'>");
                            sb.Append("<span class='menu-icon'>");
                            sb.Append("<span class='svg-icon svg-icon-5'>");
                            sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                            sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                            sb.Append("</svg>");
                            sb.Append("</span>");
                            sb.Append("</span>");
                            // The count text is built exactly as in the other two branches.
                            sb.Append("<span class='menu-title'>Notice <img src='/Images/new_blink.gif' /> (" + N_Count + ")</span>");
                            sb.Append("</a>");
                            sb.Append("</div>");
                        }

                      

                        // Fixed English items start here, because no localized titles exist on
                        // this path.
                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Dashboard.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                        sb.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A'/>");
                        sb.Append("<path d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A'/>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // This literal title stands in for objmenu.Dashboard, which is null on
                        // this path.
                        sb.Append("<span class='menu-title'>Dashboard</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");
                        

                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Inbox.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                        sb.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A'/>");
                        sb.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A'/>");
                        sb.Append("<path d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A'/>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // English title for the Inbox item.
                        sb.Append("<span class='menu-title'>Inbox</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");
                       

                        sb.Append("<div class='menu-item'>");
                        // Same popup trigger as in the localized branch. The page must define
                        // OpenPopupWindow for any branch to work.
                        sb.Append("<a class='menu-link' href='#' onclick='OpenPopupWindow()'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // English title for the popup item.
                        sb.Append("<span class='menu-title'>Apply Permit</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");


                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='EditApplications.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // English title for EditApplications.aspx.
                        sb.Append("<span class='menu-title'>Update Applications</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");

                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='UpdateInfo.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // English title for UpdateInfo.aspx.
                        sb.Append("<span class='menu-title'>View Personal Data</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");


                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Archive.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-3'>");
                        sb.Append("<svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' width='24' height='24' viewBox='0 0 24 24' version='1.1'><g stroke='none' stroke-width='1' fill='none' fill-rule='evenodd'><polygon points='0 0 24 0 24 24 0 24'></polygon><path d='M5,3 L6,3 C6.55228475,3 7,3.44771525 7,4 L7,20 C7,20.5522847 6.55228475,21 6,21 L5,21 C4.44771525,21 4,20.5522847 4,20 L4,4 C4,3.44771525 4.44771525,3 5,3 Z M10,3 L11,3 C11.5522847,3 12,3.44771525 12,4 L12,20 C12,20.5522847 11.5522847,21 11,21 L10,21 C9.44771525,21 9,20.5522847 9,20 L9,4 C9,3.44771525 9.44771525,3 10,3 Z' fill='#000000' ></path><rect fill='#000000' opacity='0.3' transform='translate(17.825568, 11.945519) rotate(-19.000000) translate(-17.825568, -11.945519)' x='16.3255682' y='2.94551858' width='3' height='18' rx='1'></rect></g></svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // English title for Archive.aspx.
                        sb.Append("<span class='menu-title'>Archive</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");



                        sb.Append("<div class='menu-item'>");
                        sb.Append("<a class='menu-link' href='Templates.aspx'>");
                        sb.Append("<span class='menu-icon'>");
                        sb.Append("<span class='svg-icon svg-icon-5'>");
                        sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                        sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                        sb.Append("</svg>");
                        sb.Append("</span>");
                        sb.Append("</span>");
                        // End of the fallback menu. It has the same eight items in the same order
                        // as the localized menu.
                        sb.Append("<span class='menu-title'>Templates</span>");
                        sb.Append("</a>");
                        sb.Append("</div>");
                    }
            }
            else
            {
                // Reached for every language value other than "swahili", including the empty
                // string, and for "swahili" when ValidateMenu returns false. GetMenuDetails is
                // never called on this path.
                if (N_Count == 0)
                {
                    sb.Append("<div class='menu-item'>");
                    sb.Append("<a class='menu-link' href='SetupNotify.aspx'>");
                    sb.Append("<span class='menu-icon'>");
                    sb.Append("<span class='svg-icon svg-icon-5'>");
                    sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                    sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                    sb.Append("</svg>");
                    sb.Append("</span>");
                    sb.Append("</span>");
                    sb.Append("<span class='menu-title'>Notice</span>");
                    sb.Append("</a>");
                    sb.Append("</div>");
                }
                else
                {
                    // Non-zero case of the notice count. It behaves the same way as in the two
                    // branches above.
                    sb.Append("<div class='menu-item'>");
                    sb.Append("<a class='menu-link' href='SetupNotify.aspx'>");
                    sb.Append("<span class='menu-icon'>");
                    sb.Append("<span class='svg-icon svg-icon-5'>");
                    sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                    sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                    sb.Append("</svg>");
                    sb.Append("</span>");
                    sb.Append("</span>");
                    // With N_Count at 1 the title becomes "Notice", the image, then "(1)".
                    sb.Append("<span class='menu-title'>Notice <img src='/Images/new_blink.gif' /> (" + N_Count + ")</span>");
                    sb.Append("</a>");
                    sb.Append("</div>");
                }



                sb.Append("<div class='menu-item'>");
                // Dashboard link for the English menu. The target is the same as in the other
                // branches.
                sb.Append("<a class='menu-link' href='Dashboard.aspx'>");
                sb.Append("<span class='menu-icon'>");
                sb.Append("<span class='svg-icon svg-icon-3'>");
                sb.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                sb.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A'/>");
                sb.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A'/>");
                sb.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A'/>");
                sb.Append("<path d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A'/>");
                sb.Append("</svg>");
                sb.Append("</span>");
                sb.Append("</span>");
                // Fixed English title.
                sb.Append("<span class='menu-title'>Dashboard</span>");
                sb.Append("</a>");
                sb.Append("</div>");


                sb.Append("<div class='menu-item'>");
                // Inbox link for the English menu.
                sb.Append("<a class='menu-link' href='Inbox.aspx'>");
                sb.Append("<span class='menu-icon'>");
                sb.Append("<span class='svg-icon svg-icon-3'>");
                sb.Append("<svg xmlns='http://www.w3.org/2000/svg' width='24' height='24' viewBox='0 0 24 24' fill='none'>");
                sb.Append("<path opacity='0.25' d='M13.1721 15.4724C13.3364 14.2725 14.2725 13.3364 15.4724 13.1721C16.1606 13.0778 16.9082 13 17.5 13C18.0918 13 18.8394 13.0778 19.5276 13.1721C20.7275 13.3364 21.6636 14.2725 21.8279 15.4724C21.9222 16.1606 22 16.9082 22 17.5C22 18.0918 21.9222 18.8394 21.8279 19.5276C21.6636 20.7275 20.7275 21.6636 19.5276 21.8279C18.8394 21.9222 18.0918 22 17.5 22C16.9082 22 16.1606 21.9222 15.4724 21.8279C14.2725 21.6636 13.3364 20.7275 13.1721 19.5276C13.0778 18.8394 13 18.0918 13 17.5C13 16.9082 13.0778 16.1606 13.1721 15.4724Z' fill='#12131A'/>");
                sb.Append("<path opacity='0.25' d='M2.17209 15.4724C2.33642 14.2725 3.27253 13.3364 4.47244 13.1721C5.16065 13.0778 5.90816 13 6.5 13C7.09184 13 7.83935 13.0778 8.52756 13.1721C9.72747 13.3364 10.6636 14.2725 10.8279 15.4724C10.9222 16.1606 11 16.9082 11 17.5C11 18.0918 10.9222 18.8394 10.8279 19.5276C10.6636 20.7275 9.72747 21.6636 8.52756 21.8279C7.83935 21.9222 7.09184 22 6.5 22C5.90816 22 5.16065 21.9222 4.47244 21.8279C3.27253 21.6636 2.33642 20.7275 2.17209 19.5276C2.07784 18.8394 2 18.0918 2 17.5C2 16.9082 2.07784 16.1606 2.17209 15.4724Z' fill='#12131A'/>");
                sb.Append("<path opacity='0.25' d='M13.1721 4.47244C13.3364 3.27253 14.2725 2.33642 15.4724 2.17209C16.1606 2.07784 16.9082 2 17.5 2C18.0918 2 18.8394 2.07784 19.5276 2.17209C20.7275 2.33642 21.6636 3.27253 21.8279 4.47244C21.9222 5.16065 22 5.90816 22 6.5C22 7.09184 21.9222 7.83935 21.8279 8.52756C21.6636 9.72747 20.7275 10.6636 19.5276 10.8279C18.8394 10.9222 18.0918 11 17.5 11C16.9082 11 16.1606 10.9222 15.4724 10.8279C14.2725 10.6636 13.3364 9.72747 13.1721 8.52756C13.0778 7.83935 13 7.09184 13 6.5C13 5.90816 13.0778 5.16065 13.1721 4.47244Z' fill='#12131A'/>");
                sb.Append("<path d='M2.17209 4.47244C2.33642 3.27253 3.27253 2.33642 4.47244 2.17209C5.16065 2.07784 5.90816 2 6.5 2C7.09184 2 7.83935 2.07784 8.52756 2.17209C9.72747 2.33642 10.6636 3.27253 10.8279 4.47244C10.9222 5.16065 11 5.90816 11 6.5C11 7.09184 10.9222 7.83935 10.8279 8.52756C10.6636 9.72747 9.72747 10.6636 8.52756 10.8279C7.83935 10.9222 7.09184 11 6.5 11C5.90816 11 5.16065 10.9222 4.47244 10.8279C3.27253 10.6636 2.33642 9.72747 2.17209 8.52756C2.07784 7.83935 2 7.09184 2 6.5C2 5.90816 2.07784 5.16065 2.17209 4.47244Z' fill='#12131A'/>");
                sb.Append("</svg>");
                sb.Append("</span>");
                sb.Append("</span>");
                // Fixed English title.
                sb.Append("<span class='menu-title'>Inbox</span>");
                sb.Append("</a>");
                sb.Append("</div>");


                sb.Append("<div class='menu-item'>");
                // Popup item for the English menu. The href is '#', so navigation depends on
                // OpenPopupWindow.
                sb.Append("<a class='menu-link' href='#' onclick='OpenPopupWindow()'>");
                sb.Append("<span class='menu-icon'>");
                sb.Append("<span class='svg-icon svg-icon-3'>");
                sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                sb.Append("</svg>");
                sb.Append("</span>");
                sb.Append("</span>");
                // Fixed English title for the popup item.
                sb.Append("<span class='menu-title'>Apply Permit</span>");
                sb.Append("</a>");
                sb.Append("</div>");


                sb.Append("<div class='menu-item'>");
                // Link to EditApplications.aspx for the English menu.
                sb.Append("<a class='menu-link' href='EditApplications.aspx'>");
                sb.Append("<span class='menu-icon'>");
                sb.Append("<span class='svg-icon svg-icon-3'>");
                sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                sb.Append("</svg>");
                sb.Append("</span>");
                sb.Append("</span>");
                // Fixed English title.
                sb.Append("<span class='menu-title'>Update Applications</span>");
                sb.Append("</a>");
                sb.Append("</div>");

                sb.Append("<div class='menu-item'>");
                // Link to UpdateInfo.aspx for the English menu.
                sb.Append("<a class='menu-link' href='UpdateInfo.aspx'>");
                sb.Append("<span class='menu-icon'>");
                sb.Append("<span class='svg-icon svg-icon-3'>");
                sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='user-check' class='svg-inline--fa fa-user-check fa-w-20' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                sb.Append("<path fill='currentColor' d='M224 256c70.7 0 128-57.3 128-128S294.7 0 224 0 96 57.3 96 128s57.3 128 128 128zm89.6 32h-16.7c-22.2 10.2-46.9 16-72.9 16s-50.6-5.8-72.9-16h-16.7C60.2 288 0 348.2 0 422.4V464c0 26.5 21.5 48 48 48h352c26.5 0 48-21.5 48-48v-41.6c0-74.2-60.2-134.4-134.4-134.4zm323-128.4l-27.8-28.1c-4.6-4.7-12.1-4.7-16.8-.1l-104.8 104-45.5-45.8c-4.6-4.7-12.1-4.7-16.8-.1l-28.1 27.9c-4.7 4.6-4.7 12.1-.1 16.8l81.7 82.3c4.6 4.7 12.1 4.7 16.8.1l141.3-140.2c4.6-4.7 4.7-12.2.1-16.8z'></path>");
                sb.Append("</svg>");
                sb.Append("</span>");
                sb.Append("</span>");
                // Fixed English title.
                sb.Append("<span class='menu-title'>View Personal Data</span>");
                sb.Append("</a>");
                sb.Append("</div>");


                sb.Append("<div class='menu-item'>");
                // Link to Archive.aspx for the English menu.
                sb.Append("<a class='menu-link' href='Archive.aspx'>");
                sb.Append("<span class='menu-icon'>");
                sb.Append("<span class='svg-icon svg-icon-3'>");
                sb.Append("<svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' width='24' height='24' viewBox='0 0 24 24' version='1.1'><g stroke='none' stroke-width='1' fill='none' fill-rule='evenodd'><polygon points='0 0 24 0 24 24 0 24'></polygon><path d='M5,3 L6,3 C6.55228475,3 7,3.44771525 7,4 L7,20 C7,20.5522847 6.55228475,21 6,21 L5,21 C4.44771525,21 4,20.5522847 4,20 L4,4 C4,3.44771525 4.44771525,3 5,3 Z M10,3 L11,3 C11.5522847,3 12,3.44771525 12,4 L12,20 C12,20.5522847 11.5522847,21 11,21 L10,21 C9.44771525,21 9,20.5522847 9,20 L9,4 C9,3.44771525 9.44771525,3 10,3 Z' fill='#000000' ></path><rect fill='#000000' opacity='0.3' transform='translate(17.825568, 11.945519) rotate(-19.000000) translate(-17.825568, -11.945519)' x='16.3255682' y='2.94551858' width='3' height='18' rx='1'></rect></g></svg>");
                sb.Append("</span>");
                sb.Append("</span>");
                // Fixed English title.
                sb.Append("<span class='menu-title'>Archive</span>");
                sb.Append("</a>");
                sb.Append("</div>");



                sb.Append("<div class='menu-item'>");
                // Link to Templates.aspx for the English menu. It is the last of the eight items.
                sb.Append("<a class='menu-link' href='Templates.aspx'>");
                sb.Append("<span class='menu-icon'>");
                sb.Append("<span class='svg-icon svg-icon-5'>");
                sb.Append("<svg aria-hidden='true' focusable='false' data-prefix='fas' data-icon='ban' class='svg-inline--fa fa-ban fa-w-16' role='img' xmlns='http://www.w3.org/2000/svg' viewBox='0 0 512 512'>");
                sb.Append("<path fill='currentColor' d='M256 8C119.034 8 8 119.033 8 256s111.034 248 248 248 248-111.034 248-248S392.967 8 256 8zm130.108 117.892c65.448 65.448 70 165.481 20.677 235.637L150.47 105.216c70.204-49.356 170.226-44.735 235.638 20.676zM125.892 386.108c-65.448-65.448-70-165.481-20.677-235.637L361.53 406.784c-70.203 49.356-170.226 44.736-235.638-20.676z'></path>");
                sb.Append("</svg>");
                sb.Append("</span>");
                sb.Append("</span>");
                // Fixed English title. After this item the English branch ends and the code falls
                // through to the shared assignment.
                sb.Append("<span class='menu-title'>Templates</span>");
                sb.Append("</a>");
                sb.Append("</div>");
            }
            // The only place where the built markup reaches the page. A Literal writes its Text as
            // it stands, with no surrounding tag, so the strings above must form valid HTML by
            // themselves. This line runs only after the session check has passed.
            litDesign.Text = sb.ToString();
        }

        /// <summary>
        /// Click handler for the lnkUguide link button. It answers the postback by sending the
        /// browser to the Introduction help page under the Transporter help folder.
        /// </summary>
        protected void lnkUguide_Click(object sender, EventArgs e)
        {
            string pdfPath = Server.MapPath("~/Help/Employee/Login.html");

            // Clears any output already buffered for this request, so the redirect response
            // carries no partial page content.
            Response.Clear();
            // The destination is an application-relative path, which ASP.NET resolves from the
            // site root, so the handler works from content pages in any folder.
            Response.Redirect("~/Help/Transporter/Introduction.html");
            // Ends the response after the redirect, so no further page processing adds output to
            // it.
            Response.End();
        }

       
        /// <summary>
        /// The designer declares lblwcome as protected, so code outside this class cannot reach it.
        /// This property gives such code, for example a content page that casts its Master to
        /// Default1, a way to read or set the welcome text.
        /// </summary>
        public string lbl_User
        {
            get
            {
                // Returns whatever text the label holds at that point in the request, whether it
                // came from markup, an earlier setter call or view state.
                return this.lblwcome.Text;
            }
            set
            {
                // Writes the value straight into the label text with no change. A null value is
                // passed through as given.
                this.lblwcome.Text = value;
            }
        }

    }
}
