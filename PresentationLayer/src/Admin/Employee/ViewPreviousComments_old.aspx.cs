/*
 * Shows one permit application to a signed-in employee, selected by the encoded "pID" query-string
 * value. On the first request it loads the application and fills labels with cargo, route,
 * dimension, fee and uploaded-document details, binds the comments, axle surcharge and GVM grids,
 * and shows or hides document rows by the width category and a height threshold. Escort,
 * vehicle-registration and axle-weight labels are created in code, so they must exist before
 * FindControl fills them. On postbacks they are rebuilt with the same IDs so their view state can
 * be restored. The document link buttons force full postbacks and stream the named file from a
 * fixed upload folder.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewPreviousComments_old : System.Web.UI.Page
    {
        /// <summary>
        /// Read again from the query string on every request, including postbacks and grid paging;
        /// it stays 0 when "pID" is absent or empty.
        /// </summary>
        public long pID;
        /// <summary>
        /// Copied from the session on every load.
        /// </summary>
        public string designation;

     
        /// <summary>
        /// Runs on every request. The session check, the update-time call and the rebuilding of
        /// dynamic controls happen each time, while data loading and binding happen only on the
        /// first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so nothing below runs for a
            // request without a "Designation" session value.
            if (Session["Designation"] == null)
                Response.Redirect("~/Default.aspx");

            // Long unbroken comment text wraps inside the grid instead of widening the page.
            gvComments.Attributes.Add("style", "word-break:break-all; word-wrap:break-word");
            // The value is Base64-decoded through Utility and then converted, so a value that does
            // not decode to an integer throws here.
            if(!string.IsNullOrEmpty(Request.QueryString["pID"]))
                pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
            designation = Session["Designation"].ToString();

            //put update time
            UserDetails save = new UserDetails();
            // Stamps the current employee's record on every request, postbacks included; "EID"
            // must be present in the session or the parse fails.
            save.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            save.UpdateTime(save);

            // These link buttons sit inside an UpdatePanel. Registering them makes their clicks
            // full postbacks, which the file-download handlers need because a file cannot be
            // written into a partial async response.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);
            scriptManager.RegisterPostBackControl(lnkTan);
            scriptManager.RegisterPostBackControl(lnkPolice);
            scriptManager.RegisterPostBackControl(lnkRoute);
            scriptManager.RegisterPostBackControl(lnkTanesco);
            scriptManager.RegisterPostBackControl(lnkAdvg);
            scriptManager.RegisterPostBackControl(lnkImages);

            // Dynamically added controls are not kept between requests. They must be recreated
            // with the same IDs and in the same order, so the controls catch up on view state and
            // their label text from the first request shows again.
            if (this.Page.IsPostBack)
            {
                // lblAC gets its text from view state, so this is non-empty only when the first
                // request loaded an axle configuration; lblCtype must also hold a number for the
                // rebuild methods to parse.
                if (lblAC.Text.Length > 0)
                {
                    dynamicTextboxes();
                    dynamicRegistration();
                }
            }

            // All data loading and binding happens once. Later postbacks rely on view state for
            // label text and grid contents.
            if (!IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // Uses the typed Master property defined below to reach the master page's user
                // label.
                Master.lbl_User = Session["EFullName"].ToString();
                
                NewPermit newpermit = new NewPermit();
                AddComments viewform = new AddComments();
                WeightTicketAxel permit = new WeightTicketAxel();
                NewPermit per = new NewPermit();
                WeightTicketGVM gvt = new WeightTicketGVM();
                VehicleRegistration routes = new VehicleRegistration();
                P_Vehicle noesc = new P_Vehicle();
                Vehicle vname = new Vehicle();
                EVRegistration esc = new EVRegistration();

                // Loads the application header; its Permit_Application_No is the key for the
                // escort, axle, registration and fee lookups that follow.
                NewPermit pd = newpermit.GePDetails(pID);
                List<EVRegistration> reg = esc.GetEReg(pd.Permit_Application_No);
                
                //Axels And Vehicle Registrations
                List<WeightTicketAxel> pename = permit.CheckPDetails(pd.Permit_Application_No);
             
                // Session["EID"] is unboxed directly to long here, so the session must hold a
                // boxed long; elsewhere it is read through ToString.
                viewform.ViewComments((long)Session["EID"], pd.Transporter_ID, pID);
                // Binds the comments for this application; paging re-queries the same list in
                // gvComments_PageIndexChanging.
                gvComments.DataSource = viewform.CheckComments(pID);
                gvComments.DataBind();

                if (pd != null)
                {
                    // Builds a breadcrumb link back to ViewPreviousComments.aspx, carrying pID in
                    // the form produced by Utility.GetEncryptedData.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font>" + "<a class='navigationbar' href='ViewPreviousComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    // The cargo type is stored as text and parsed back to int for the
                    // vehicle-name, registration and axle lookups, so it must be numeric.
                    lblCtype.Text = pd.Cargo_Type;
                    P_Vehicle vo = noesc.GetVehicleName(int.Parse(lblCtype.Text));
                    lblVN.Text = vo.Vehicle_Name;
                    lblCName.Text = pd.Truck_Type;
                    lblAppNo.Text = pd.Permit_Application_No;
                    lblCDetails.Text = pd.Cargo_Details;
                    // Must be set before dynamicTextboxes runs, since that method reads the
                    // trimmed configuration from this label.
                    lblAC.Text = pd.Axel_Configuration;
                    // "n0" adds group separators and no decimals, e.g. 45000 becomes "45,000"
                    // under an en-US culture.
                    lblWT.Text = String.Format("{0:n0}", pd.Total_Weight);
                    string Date = pd.Application_Date.ToShortDateString();
                    // An unset DateTime prints as "1/1/0001" under an en-US short-date pattern, so
                    // that text is shown as blank. The check compares strings, so it matches only
                    // when the current culture formats the date that way.
                    if (Date == "1/1/0001")
                    {
                        lblJDate.Text = "";
                    }
                    else
                        lblJDate.Text = pd.Application_Date.ToShortDateString();

                    lblFrom.Text = pd.Route_From;
                    lblTo.Text = pd.Route_To;
                    lblVia.Text = pd.Route_Via;


                    // These labels feed later parses: width becomes a decimal for the category
                    // lookup and height a float for the power-line height check, so the text must
                    // round-trip under the current culture.
                    lblLength.Text = Convert.ToString(pd.Total_Length);
                    lblHeight.Text = Convert.ToString(pd.Total_Height);
                    lblWidth.Text = Convert.ToString(pd.Total_Width);

                    //Document Downloads
                    lnkImages.Text = pd.Cargo_Drawings;
                    // The link text is the stored file name. The click handlers later append it to
                    // an upload folder path and send it as the download name.
                    lnkTan.Text = pd.Weight_Ticket;
                    lnkPolice.Text = pd.Letter_Trafic_Police;
                    lblNOP.Text = pd.No_Polices.ToString();
                    lblNOV.Text = pd.No_Vehicles.ToString();
                    lnkTanesco.Text = pd.Tanesco_Required;
                    lnkRoute.Text = pd.Survey_Route_Report;
                    lnkAdvg.Text = pd.Advertisement;

                    // Creates the escort rows (ddlEType1.., txtEVR1..) before the loop below looks
                    // them up; the row count comes from the width category.
                    ERegistration();
                    // One-based counter matching the IDs created by ERegistration. It advances
                    // only when a vehicle record is found, so labels fill in order with no gaps.
                    int ss = 1;
                    //Add escorts
                    if (reg != null)
                    {
                        foreach (var et in reg)
                        {
                            // Looks up the escort vehicle by serial number to get its display
                            // name; entries with no vehicle record are skipped.
                            Vehicle eve = vname.EditVehicle(et.Vehicle_SNO);
                            if (eve != null)
                            {
                                Label l = (Label)phEscort.FindControl("ddlEType" + ss);
                                l.Text = Convert.ToString(eve.Vehicle_Name);
                                // PlaceHolder is not a naming container, so FindControl searches
                                // the enclosing naming container. That is how labels created
                                // inside phEscort are found through phAxel.
                                Label txt = (Label)phAxel.FindControl("txtEVR" + ss);
                                txt.Text = et.Registration_No;
                                ss++;
                            }
                        }
                    }
                 //----------------------------- Start
                        decimal w = decimal.Parse(lblWidth.Text);
                        float h = float.Parse(lblHeight.Text);
                        // On the first request the dynamic controls are built here, after lblCtype
                        // and lblAC have been filled, so the FindControl calls below can find
                        // them.
                        if (lblAC.Text.Length > 0)
                        {
                            dynamicTextboxes();
                            dynamicRegistration();
                        }

                        // Zero-based, matching the lblWeight0.. IDs created by dynamicTextboxes;
                        // weights are written in list order.
                        int js = 0;
                        if (pename != null)
                        {
                            foreach (var wet in pename)
                            {
                                string num = String.Format("{0:n0}", wet.Axel_Actual_Weight);
                                Label lb = (Label)phPermit.FindControl("lblWeight" + js);

                                // E.g. an actual weight of 12000 gives "12,000&nbsp;Kg".
                                lb.Text = num + "&nbsp;Kg";
                                js++;
                            } //foreach loop end
                        }

                        //Axels End
                        List<VehicleRegistration> veh = routes.GetVehicleReg(int.Parse(lblCtype.Text), pd.Permit_Application_No);
                        // One-based, matching the lblVR1.. IDs created by dynamicRegistration.
                        int i = 1;
                        if (veh != null)
                        {
                            foreach (var vem in veh)
                            {

                                Label label = (Label)phAxel.FindControl("lblVR" + i);
                                label.Text = vem.Registration_No;

                                i++;
                            }
                        }

                        //Show parameters

                        CategoryDetails cat = new CategoryDetails();
                        Tanesco_Height rep = new Tanesco_Height();
                        float t = 0;

                        // The height threshold defaults to 0 when no record exists, so any
                        // positive cargo height then shows the Tanesco rows.
                        Tanesco_Height dist = rep.GetVHeight();
                        if (dist != null)
                        {
                            t = dist.Height;
                        }

                        // The width category controls which document rows are visible. If no
                        // category matches, every visibility setting below is left as it is in the
                        // markup.
                        CategoryDetails catg = cat.CheckCategoryDetails(w);
                        if (catg != null)
                        {
                            // Each document has two rows, the tr-prefixed row and a matching
                            // trg-prefixed row, and both are toggled together. The category flags
                            // are compared to the exact lowercase string "yes".
                            if (catg.Weight_Ticket == "yes")
                            {
                                trWeight.Visible = true;
                                trgWeight.Visible = true;
                            }
                            else
                            {
                                trWeight.Visible = false;
                                trgWeight.Visible = false;
                            }

                            // The police letter also controls the rows for number of police and
                            // number of vehicles.
                            if (catg.Letter_Trafic_Police == "yes")
                            {
                                trPolice.Visible = true;
                                trgPolice.Visible = true;
                                trnop.Visible = true;
                                trgnop.Visible = true;
                                trnov.Visible = true;
                                trgnov.Visible = true;
                            }
                            else
                            {
                                trPolice.Visible = false;
                                trgPolice.Visible = false;
                                trnop.Visible = false;
                                trgnop.Visible = false;
                                trnov.Visible = false;
                                trgnov.Visible = false;
                            }

                            // Compared against the height threshold, not a category flag. E.g.
                            // height 5.2 with threshold 5.0 shows the Tanesco rows, and 4.8 hides
                            // them.
                            if (h > t)
                            {
                                trTanesco.Visible = true;
                                trgTanesco.Visible = true;
                            }
                            else
                            {
                                trTanesco.Visible = false;
                                trgTanesco.Visible = false;
                            }

                            if (catg.Survey_Route_Report == "yes")
                            {
                                trRoute.Visible = true;
                                trgRoute.Visible = true;
                            }
                            else
                            {
                                trRoute.Visible = false;
                                trgRoute.Visible = false;
                            }

                            if (catg.Advertisement == "yes")
                            {
                                trAdvg.Visible = true;
                                trgAdvg.Visible = true;
                            }
                            else
                            {
                                trAdvg.Visible = false;
                                trgAdvg.Visible = false;
                            }

                            // The escort area is shown only when the category requires at least
                            // one escort vehicle, the same count ERegistration uses to build rows.
                            if (catg.No_Of_Escor_Veh > 0)
                            {
                                phEscort.Visible = true;
                            }
                            else
                                phEscort.Visible = false;
                        }

                        //Weight Ticket
                         NewPermit ap = per.GetAppNo(Int64.Parse(pID.ToString()));
                         // The application number is looked up again by pID and used as the key
                         // for both fee grids and the weight ticket.
                         string app = ap.Permit_Application_No;

                        // Each row is reformatted in schRowDataBound or gvmRowDataBound as it
                        // binds.
                        gvSurcharge.DataSource = permit.GetAxels(app);
                        gvSurcharge.DataBind();

                        gvGVM.DataSource = gvt.GetGVM(app);
                        gvGVM.DataBind();

                        //LOAD TOTAL FEES

                        WeightTicketGVM cs = gvt.GetWeightNo(app);
                        
                        // Fee labels are filled only when a weight ticket exists for the
                        // application; otherwise they keep their markup text.
                        if (cs != null)
                        {
                            long wt = cs.Weight_Ticket_SNo;
                            WeightTicketGVM pf = gvt.GetPFee();
                            int l = pf.Permit_Fee;

                            // The surcharge total is looked up by the weight ticket's serial
                            // number.
                            WeightTicketAxel a = permit.GetTotalSurcharge(Int64.Parse(wt.ToString()));
                            decimal fee = a.Axel_GVM_Surcharge;
                            // The int permit fee is widened to decimal and added to the surcharge.
                            // E.g. 1000 + 250.4 = 1250.4, which "n0" shows as "1,250 USD" under
                            // en-US.
                            decimal total = l + fee;
                            lblPFee.Text = String.Format("{0:n0}", l) + " USD";

                            lblSF.Text = String.Format("{0:n0}", fee) + " USD";
                            lblTF.Text = String.Format("{0:n0}", total) + " USD";
                        }
                            
                        //------------------------------ End
                }

            }
        }

        /// <summary>
        /// Adds four table rows to phEscort for each escort vehicle the width category requires: a
        /// type row holding label ddlEType{j}, a spacer, a registration row holding label
        /// txtEVR{j}, and another spacer. E.g. two escorts give eight rows and IDs ddlEType1,
        /// ddlEType2, txtEVR1, txtEVR2. Page_Load calls it only on the first request.
        /// </summary>
        public void ERegistration()
        {
            // Relies on lblWidth having been set from the application, so Page_Load must fill it
            // before calling this.
            decimal width = decimal.Parse(lblWidth.Text);
            CategoryDetails cat = new CategoryDetails();
            CategoryDetails vef = cat.CheckCategoryDetails(width);

            // Stays 0 when no category matches, and then no rows are added.
            int n=0;

            if (vef != null)
            {
                n = (int)vef.No_Of_Escor_Veh;

                if (n > 0)
                {
                    int count = n; int j = 1;

                    // Runs with j going from 1 through count, so the generated IDs are one-based.
                    for (int i = count; j < i + 1; j++)
                    {
                        //Row Definitions
                        TableRow row = new TableRow();
                        TableRow row1 = new TableRow();

                        TableRow row2 = new TableRow();
                        TableRow row3 = new TableRow();

                        //Label Definitions
                        Label label = new Label();
                        Label label1 = new Label();


                        //Row 1 Cell Definitions
                        TableCell cell = new TableCell();
                        TableCell cell1 = new TableCell();
                        TableCell cell2 = new TableCell();
                        TableCell cell3 = new TableCell();
                        TableCell cell4 = new TableCell();

                        //Row 2 Cell Definitions
                        TableCell cell5 = new TableCell();
                        TableCell cell6 = new TableCell();
                        TableCell cell7 = new TableCell();
                        TableCell cell8 = new TableCell();
                        TableCell cell9 = new TableCell();

                        //Row 3 Cell Definitions
                        TableCell cell10 = new TableCell();
                        TableCell cell11 = new TableCell();
                        TableCell cell12 = new TableCell();
                        TableCell cell13 = new TableCell();
                        TableCell cell14 = new TableCell();
                        TableCell cell15 = new TableCell();


                        //Row 1
                        cell.Width = Unit.Percentage(10);
                        cell1.Width = Unit.Percentage(30);
                        cell1.Text = "Escort Vehicle Type " + j;
                        cell2.Width = Unit.Percentage(50);
                        cell2.Controls.Add(label1);
                        // The ID is assigned after the label is added to its cell. It still takes
                        // effect because the cell is not yet in the page's control tree.
                        label1.ID = "ddlEType" + j;
                        cell3.Width = Unit.Percentage(10);

                        row1.Controls.Add(cell);
                        row1.Controls.Add(cell1);
                        row1.Controls.Add(cell2);
                        row1.Controls.Add(cell3);


                        //Row 2
                        cell5.Width = Unit.Percentage(10);
                        cell5.Height = Unit.Pixel(10);
                        cell6.Width = Unit.Percentage(30);
                        cell7.Width = Unit.Percentage(50);
                        cell8.Width = Unit.Percentage(10);

                        row2.Controls.Add(cell5);
                        row2.Controls.Add(cell6);
                        row2.Controls.Add(cell7);
                        row2.Controls.Add(cell8);


                        //Row 3
                        cell10.Width = Unit.Percentage(10);
                        cell11.Width = Unit.Percentage(30);
                        cell11.Text = "Vehicle Registration Number " + j;
                        cell12.Width = Unit.Percentage(50);
                        cell12.Controls.Add(label);
                        label.ID = "txtEVR" + j;
                        cell13.Width = Unit.Percentage(10);

                        row.Controls.Add(cell10);
                        row.Controls.Add(cell11);
                        row.Controls.Add(cell12);
                        row.Controls.Add(cell13);


                        //Row 4
                        cell9.Width = Unit.Percentage(10);
                        cell9.Height = Unit.Pixel(10);
                        cell4.Width = Unit.Percentage(30);
                        cell14.Width = Unit.Percentage(50);
                        cell15.Width = Unit.Percentage(10);

                        row3.Controls.Add(cell9);
                        row3.Controls.Add(cell4);
                        row3.Controls.Add(cell14);
                        row3.Controls.Add(cell15);

                  

                        // Add the row to the table
                        phEscort.Controls.Add(row1);
                        phEscort.Controls.Add(row2);
                        phEscort.Controls.Add(row);
                        phEscort.Controls.Add(row3);

                    }
                }
            }
        }

        /// <summary>
        /// Adds thousands separators to the five numeric columns of each surcharge data row.
        /// int.Parse throws on text that is not a plain integer, so each of these cells must hold
        /// one; e.g. "12500" becomes "12,500".
        /// </summary>
        protected void schRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are left unchanged.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell c0 = e.Row.Cells[1];   // Surcharge Unit
                TableCell cellvd3 = e.Row.Cells[2];   // Surcharge Gross Weight
                TableCell cellvd4 = e.Row.Cells[3];   // Surcharge LGW
                TableCell cellvd5 = e.Row.Cells[4];   // Surcharge Axel Weight
                TableCell cellvd1 = e.Row.Cells[5];   //surcharge Fee
             

                int charge = int.Parse(c0.Text);
                int st = int.Parse(cellvd1.Text);
                int mt = int.Parse(cellvd3.Text);
                int mtn = int.Parse(cellvd4.Text);
                int mtk = int.Parse(cellvd5.Text);

                c0.Text = String.Format("{0:n0}", charge);
                cellvd3.Text = String.Format("{0:n0}", mt);
                cellvd4.Text = String.Format("{0:n0}", mtn);
                cellvd5.Text = String.Format("{0:n0}", mtk);

                cellvd1.Text = String.Format("{0:n0}", st);

            }
        }
        /// <summary>
        /// The grid keeps no data source between requests, so the page's comments are queried again
        /// for the new page index and rebound; pID has already been set from the query string in
        /// Page_Load.
        /// </summary>
        protected void gvComments_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvComments.PageIndex = e.NewPageIndex;
            AddComments viewform = new AddComments();
            gvComments.DataSource =  viewform.CheckComments(pID);
            gvComments.DataBind();

        }
        /// <summary>
        /// Does the same thousands-separator formatting as schRowDataBound, for the GVM grid's five
        /// numeric columns; each must hold a plain integer.
        /// </summary>
        protected void gvmRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TableCell c0 = e.Row.Cells[1];   // GVM Unit
                TableCell cellvd3 = e.Row.Cells[2];   // GVM Gross Weight
                TableCell cellvd4 = e.Row.Cells[3];   // LGW
                TableCell cellvd5 = e.Row.Cells[4];   // GVM Limit
                TableCell cellvd1 = e.Row.Cells[5];   //GVM Fee

                int charge = int.Parse(c0.Text);
                int st = int.Parse(cellvd1.Text);
                int mt = int.Parse(cellvd3.Text);
                int mtn = int.Parse(cellvd4.Text);
                int mtk = int.Parse(cellvd5.Text);

                c0.Text = String.Format("{0:n0}", charge);
                cellvd3.Text = String.Format("{0:n0}", mt);
                cellvd4.Text = String.Format("{0:n0}", mtn);
                cellvd5.Text = String.Format("{0:n0}", mtk);

                cellvd1.Text =String.Format("{0:n0}", st);
            }
        }

        /// <summary>
        /// Adds one empty, 60-pixel-wide label per axle to phPermit, with IDs lblWeight0 through
        /// lblWeight{n-1}, each followed by two non-breaking spaces. E.g. 3 axles give lblWeight0,
        /// lblWeight1 and lblWeight2. It is called on the first request and on each postback so the
        /// weights stay visible.
        /// </summary>
        public void dynamicTextboxes()
        {
            AxelDetails axDetails = new AxelDetails();
            long numAxles;
            long ctype = int.Parse(lblCtype.Text);
            // The axle count depends on both the cargo type and the trimmed configuration text; if
            // no record is found, nothing is added.
            AxelDetails getAxel = axDetails.AxelCount(ctype, lblAC.Text.Trim());
            if (getAxel != null)
            {
                numAxles = getAxel.No_Axels;
                for (int i = 0; i < numAxles; i++)
                {
                    Label id = new Label();
                    id.Width = Unit.Pixel(60);
                    id.ID = "lblWeight" + i;
                    phPermit.Controls.Add(id);
                    phPermit.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));

                }
            }
        }

        /// <summary>
        /// Adds a registration row holding label lblVR{j} and a spacer row to phAxel for each
        /// registration the cargo type requires, with j counting from 1. E.g. a count of 2 adds
        /// four rows and labels lblVR1 and lblVR2. It is rebuilt on postbacks in the same way as
        /// dynamicTextboxes.
        /// </summary>
        public void dynamicRegistration()
        {
            P_Vehicle pVehicle = new P_Vehicle();
            P_Vehicle getReg = pVehicle.RegCount(int.Parse(lblCtype.Text));
            if (getReg != null)
            {
                int count = getReg.NO_Registrations; int j = 1;
                // row1 and row3 are created but never added, so each pass contributes only two
                // rows.
                for (int i = count; j < i + 1; j++)
                {
                    //Row Definitions
                    TableRow row = new TableRow();
                    TableRow row1 = new TableRow();
                    
                    TableRow row2 = new TableRow();
                    TableRow row3 = new TableRow();
                  
                    //Label Definitions
                    Label label = new Label();
                  

                    //Row 1 Cell Definitions
                    TableCell cell = new TableCell();
                    TableCell cell1 = new TableCell();
                    TableCell cell2 = new TableCell();
                    TableCell cell3 = new TableCell();

                    //Row 2 Cell Definitions
                    TableCell cell5 = new TableCell();
                    TableCell cell6 = new TableCell();
                    TableCell cell7 = new TableCell();
                    TableCell cell8 = new TableCell();


                    //Row 1
                    cell.Width = Unit.Percentage(10);
                    cell1.Width = Unit.Percentage(30);
                    cell1.Text = "Vehicle Registration Number " + j;
                    cell2.Width = Unit.Percentage(50);
                    cell2.Controls.Add(label);
                    label.ID = "lblVR" + j;
                    cell3.Width = Unit.Percentage(10);

                    row.Controls.Add(cell);
                    row.Controls.Add(cell1);
                    row.Controls.Add(cell2);
                    row.Controls.Add(cell3);


                    //Row 2
                    cell5.Width = Unit.Percentage(10);
                    cell5.Height = Unit.Pixel(10);
                    cell6.Width = Unit.Percentage(30);
                    cell7.Width = Unit.Percentage(50);
                    cell8.Width = Unit.Percentage(10);

                    row2.Controls.Add(cell5);
                    row2.Controls.Add(cell6);
                    row2.Controls.Add(cell7);
                    row2.Controls.Add(cell8);

                    // Add the row to the table
                    phAxel.Controls.Add(row);
                    phAxel.Controls.Add(row2);

                }
            }
        }

        /// <summary>
        /// Hides the base Master property with a typed cast so the page can set the master's
        /// lbl_User; the cast throws if the page runs under a different master type.
        /// </summary>
        public new Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        /// <summary>
        /// Sends the weight-ticket file as a download. The file name comes from the link's text,
        /// which was restored from view state, and the folder is fixed per document type.
        /// </summary>
        protected void lnkTan_Click(object sender, EventArgs e)
        {
            string folderPath = Server.MapPath("~/Uploads/Weight/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            // The link text is used both as the suggested download name and as the file name
            // inside the folder.
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTan.Text);
            Response.TransmitFile(folderPath + lnkTan.Text);
            // Ends the response after the file is written, so no page markup is appended to the
            // download.
            Response.End();
        }

        /// <summary>
        /// Same download steps as lnkTan_Click, reading from the police-letter upload folder.
        /// </summary>
        protected void lnkPolice_Click(object sender, EventArgs e)
        {
            string folderPath = Server.MapPath("~/Uploads/Police/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkPolice.Text);
            Response.TransmitFile(folderPath + lnkPolice.Text);
            Response.End();
        }

        /// <summary>
        /// Same download steps, reading from the Tanesco upload folder.
        /// </summary>
        protected void lnkTanesco_Click(object sender, EventArgs e)
        {
            string folderPath = Server.MapPath("~/Uploads/Tanesco/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkTanesco.Text);
            Response.TransmitFile(folderPath + lnkTanesco.Text);
            Response.End();
        }

        /// <summary>
        /// Same download steps, reading from the survey-route upload folder.
        /// </summary>
        protected void lnkRoute_Click(object sender, EventArgs e)
        {
            string folderPath = Server.MapPath("~/Uploads/Survey/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkRoute.Text);
            Response.TransmitFile(folderPath + lnkRoute.Text);
            Response.End();
        }

        /// <summary>
        /// Same download steps, reading from the advertisement upload folder.
        /// </summary>
        protected void lnkAdvg_Click(object sender, EventArgs e)
        {
            string folderPath = Server.MapPath("~/Uploads/Advg/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkAdvg.Text);
            Response.TransmitFile(folderPath + lnkAdvg.Text);
            Response.End();
        }

        /// <summary>
        /// Same download steps, reading from the cargo-drawings upload folder.
        /// </summary>
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            string folderPath = Server.MapPath("~/Uploads/Drawings/");
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
            Response.TransmitFile(folderPath + lnkImages.Text);
            Response.End();
        }

    }
}
