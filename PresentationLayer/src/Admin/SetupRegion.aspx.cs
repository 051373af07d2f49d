/*
 * Maintains regions, each with a name and a status, through the Region business object, shown in
 * an Obout grid. A record selected in the grid arrives in SelectedRecords on the next request.
 * Page_Load hands its RegionID to SelectRow, which fills the form, stores the ID in a hidden field
 * and switches the buttons to edit mode. Update and Delete read the ID back from that hidden
 * field. Before changing anything, they ask the business object whether the region is in use. A
 * successful change reloads the page; a refusal shows an alert and keeps the form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public partial class SetupRegion : System.Web.UI.Page
    {
        /// <summary>
        /// A new instance per request. It serves both as the lookup service and as the carrier of
        /// the values passed to AddRegion and UpdateRegion.
        /// </summary>
        Region dep = new Region();
        /// <summary>
        /// Holds the selected region's ID during one request only. The value that survives
        /// postbacks is the one kept in txthID.
        /// </summary>
        public long AID;
        /// <summary>
        /// Row counter used by OnGridRowDataBound. It starts at 0 on each request, because the page
        /// object is new each time.
        /// </summary>
        public int cnt;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Each selected record is a Hashtable keyed by column name. With several selections,
            // SelectRow runs for each, and the last one's values stay in the form.
            if (obGridUsrDet.SelectedRecords != null)
            {
                foreach (System.Collections.Hashtable hashtable in obGridUsrDet.SelectedRecords)
                {
                    SelectRow(long.Parse((hashtable["RegionID"].ToString())));
                }
                // Clearing the selection stops later postbacks, such as a button click, from
                // loading the same row again over the user's edits.
                obGridUsrDet.SelectedRecords = null;
            }

            if (!Page.IsPostBack)
            {
                obGridUsrDet.DataSource = dep.GetRegions();
                obGridUsrDet.DataBind();

                // The first request starts in add mode: Update and Delete stay disabled until
                // SelectRow enables them.
                btnUpdate.Enabled = false;
                btnDelete.Enabled = false;

                txthID.Value = string.Empty;
            }

        }

        /// <summary>
        /// Switches the form to edit mode and fills it from EditRegion. The hidden field is set
        /// only when a record is found, so an ID with no record leaves txthID unchanged.
        /// </summary>
        protected void SelectRow(long did)
        {
            AID = did;

            btnSubmit.Enabled = false;
            btnUpdate.Enabled = true;
            btnDelete.Enabled = true;

            Region Details = dep.EditRegion(AID);

            if (Details != null)
            {
                txtRegion.Text = Details.Region_Name;
                // Setting SelectedValue to a value not in rblStatus's items throws an exception.
                rblStatus.SelectedValue = Details.Region_Status;
                
                txthID.Value = AID.ToString();
            }

        }

        /// <summary>
        /// Alternates the row backgrounds. For example, cnt 1 gives LightGray, cnt 2 gives White
        /// and resets to 0, so the third row is LightGray again.
        /// </summary>
        protected void OnGridRowDataBound(Object sender, Obout.Grid.GridRowEventArgs args)
        {
            cnt++;
            if (cnt == 1)
            {
                args.Row.BackColor = System.Drawing.Color.LightGray;
            }
            if (cnt == 2)
            {
                args.Row.BackColor = System.Drawing.Color.White;
                cnt = 0;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The duplicate check gets the trimmed text before upper-casing. The saved
                    // name is the upper-cased form.
                    if (dep.ValidateRegion(txtRegion.Text.Trim()))
                    {
                        this.Alert1(this.Page, "Region alredy exists");
                    }
                    else
                    {
                        dep.Region_Name = txtRegion.Text.Trim().ToUpper();
                        dep.Region_Status = rblStatus.SelectedValue;

                        dep.AddRegion(dep);
                        this.Alert(this.Page, "Successfully Created");
                    }
                }
                catch (Exception ex)
                { Response.Write(ex.Message); }
            }
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long i = 0;
                    // An empty hidden field means no row was selected, and the ID 0 is then passed
                    // to the checks and the update.
                    if (string.IsNullOrEmpty(txthID.Value))
                    { i = 0; }
                    else
                    { i = long.Parse(txthID.Value); }

                    bool sel = false;

                    if (sel == false)
                    {
                        // Setting a region to "InActive" also requires ValidateRegion_Delete to
                        // return false. Any status requires ValidateRegion_Others to return false.
                        // A true result stops the update before any field is assigned.
                        if (rblStatus.SelectedValue == "InActive")
                        {
                            if (dep.ValidateRegion_Delete(i))
                            {
                                this.Alert1(this.Page, "Region is in use, cannot be updated");
                                return;
                            }

                            if (dep.ValidateRegion_Others(i))
                            {
                                this.Alert1(this.Page, "Region is in use, cannot be updated");
                                return;
                            }

                            dep.RegionID = i;
                            dep.Region_Name = txtRegion.Text.Trim().ToUpper();
                            dep.Region_Status = rblStatus.SelectedValue;
                            dep.UpdateRegion(dep);
                            // Clearing the hidden ID keeps a stale selection from reaching the
                            // next request, although the reload that follows also resets it.
                            txthID.Value = string.Empty;
                            this.Alert(this.Page, "Successfully Updated");
                        }
                        else
                        {

                            if (dep.ValidateRegion_Others(i))
                            {
                                this.Alert1(this.Page, "Region is in use, cannot be updated");
                                return;
                            }
                            dep.RegionID = i;
                            dep.Region_Name = txtRegion.Text.Trim().ToUpper();
                            dep.Region_Status = rblStatus.SelectedValue;
                            dep.UpdateRegion(dep);
                            txthID.Value = string.Empty;
                            this.Alert(this.Page, "Successfully Updated");
                        }
                    }
                    else { this.Alert1(this.Page, "Please select the region"); }
                }
                catch (Exception ex)
                { Response.Write(ex.Message); }

            }
        }


        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long i = 0;
            // The region to delete is the one SelectRow stored in txthID; an empty field becomes
            // ID 0.
            if (string.IsNullOrEmpty(txthID.Value))
            { i = 0; }
            else
            { i = long.Parse(txthID.Value); }

            bool sel = false;

            if (sel == false)
            {
                // Only ValidateRegion_Others guards deletion. If it returns true, the region stays
                // and the form is kept.
                if (dep.ValidateRegion_Others(i))
                {
                    this.Alert1(this.Page, "Region is in use, cannot be deleted");
                    return;
                }

                dep.DeleteRegion(i);
                txthID.Value = string.Empty;
                this.Alert(this.Page, "Successfully Deleted");
            }
            else { this.Alert1(this.Page, "Please select the region"); }

        }


        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupRegion.aspx");
        }

        public void Alert(Page page, string message)
        {
            // The reload goes to SetupRegion.aspx as a fresh request, so add mode, an empty hidden
            // field and a rebound grid all come back.
            string script = "alert('" + message + "');window.location='SetupRegion.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed access to the master page. It throws if the page is placed under another master.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
