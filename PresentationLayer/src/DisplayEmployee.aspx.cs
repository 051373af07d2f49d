/*
 * Shows employees: each load fetches a DataSet from the business-logic employee class and binds it
 * to GridView1.
 */
namespace PresentationLayer
{
    using BusinessLogicLayer;
    using System;
    using System.Data;
    using System.Web.UI;


    public class DisplayEmployee : System.Web.UI.Page
    {
        
        protected System.Web.UI.WebControls.GridView GridView1;

        private BusinessLogicLayer.Employee objbllemp = new BusinessLogicLayer.Employee();

        /// <summary>
        /// With no IsPostBack check, postbacks also refetch and rebind.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            DataSet ds = objbllemp.GetEmps();
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
    }
}
