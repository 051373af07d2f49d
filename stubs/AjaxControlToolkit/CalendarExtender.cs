// Stand-in for AjaxControlToolkit's CalendarExtender: a plain date picker. It renders a browser date
// input beside the target TextBox and writes the chosen day into that box in Format.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        public string Format { get; set; } = "d";

        public DateTime? StartDate
        {
            get { return (DateTime?)ViewState["StartDate"]; }
            set { ViewState["StartDate"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            var target = NamingContainer.FindControl(TargetControlID) as TextBox;
            if (target == null || !target.Visible)
                return;
            string fmt = Format == "d" ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern : Format;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "date");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (StartDate.HasValue)
                writer.AddAttribute("min", StartDate.Value.ToString("yyyy-MM-dd"));
            // yyyy-MM-dd from the picker is rewritten into the pattern the page parses.
            writer.AddAttribute("onchange", "var p=this.value.split('-');if(p.length==3){document.getElementById('"
                + target.ClientID + "').value='" + fmt.Replace("'", "") + "'.replace(/yyyy/,p[0]).replace(/MMM/,new Date(p[0],p[1]-1,1).toLocaleString('en',{month:'short'})).replace(/MM/,p[1]).replace(/dd/,p[2]);}");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
