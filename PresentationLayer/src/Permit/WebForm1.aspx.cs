/*
 * Code-behind for a page with two dropdown lists: picking an entry in the first fills and shows
 * the second, while the second stays visible only on postbacks where a change handler turns it
 * back on.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Permit
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before the change handlers, so the second
            // list is hidden unless a later handler shows it again.
            DropDownList2.Visible = false;
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Clearing first keeps items from piling up across postbacks; entry 0 becomes a
            // placeholder.
            if (DropDownList1.SelectedIndex == 1)
            {
                DropDownList2.Items.Clear();
                System.Threading.Thread.Sleep(500);
                DropDownList2.Visible=true;
                DropDownList2.Items.Add("Choose");
                DropDownList2.Items.Add("Test 3");
                DropDownList2.Items.Add("Test 4");
            }

            if (DropDownList1.SelectedIndex == 2)
            {
                System.Threading.Thread.Sleep(500);
                DropDownList2.Visible = true;
                DropDownList2.Items.Clear();
                DropDownList2.Items.Add("Choose");
                DropDownList2.Items.Add("Test 5");
                DropDownList2.Items.Add("Test 6");
            }
            // The first entry empties and hides the second list.
            if (DropDownList1.SelectedIndex == 0)
            {
                DropDownList2.Items.Clear();
                System.Threading.Thread.Sleep(500);
                DropDownList2.Visible = false;
            }
        }

        protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each handled index re-shows the list Page_Load just hid; an index above 2 leaves it
            // hidden.
            if (DropDownList2.SelectedIndex == 1)
            {
                DropDownList2.Visible = true;
            }
            if (DropDownList2.SelectedIndex == 2)
            {
                System.Threading.Thread.Sleep(500);
                DropDownList2.Visible = true;
            }
            if (DropDownList2.SelectedIndex == 0)
            {
                System.Threading.Thread.Sleep(500);
                DropDownList2.Visible = true;
            }
        }
    }
}
