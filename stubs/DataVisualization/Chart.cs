// Stand-in for the Chart control of System.Web.DataVisualization (not in Mono): it keeps the series,
// points and chart areas that markup and code set, and renders them as a plain table of legend text,
// value and label instead of a chart image.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    [ParseChildren(true)]
    public class Chart : WebControl
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get; } = new SeriesCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Series s in Series)
            {
                double total = s.Points.Sum(p => p.YValues.Length > 0 ? p.YValues[0] : 0);
                foreach (DataPoint p in s.Points)
                {
                    double y = p.YValues.Length > 0 ? p.YValues[0] : 0;
                    // Only the exact label #PERCENT{P1} is worked out here. Other chart keywords,
                    // which the real Chart replaces, show as written.
                    string label = !p.IsValueShownAsLabel ? "" : p.Label == "#PERCENT{P1}" && total > 0 ? (y / total).ToString("P1") : p.Label;
                    writer.Write("<tr><td style=\"color:" + ColorTranslator.ToHtml(p.Color) + "\">&#9632;</td><td>"
                        + HttpUtility.HtmlEncode(p.LegendText) + "</td><td>" + y + "</td><td>" + HttpUtility.HtmlEncode(label) + "</td></tr>");
                }
            }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name] { get { return this.First(s => s.Name == name); } }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        public ChartArea this[string name] { get { return this.First(a => a.Name == name); } }
    }

    [ParseChildren(true)]
    public class Series
    {
        public string Name { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPointCollection : Collection<DataPoint>
    {
    }

    public class DataPoint
    {
        public double[] YValues { get; set; } = new double[] { 0 };

        public string Label { get; set; } = "";

        public string LegendText { get; set; } = "";

        public bool IsValueShownAsLabel { get; set; } = true;

        public Color Color { get; set; } = Color.Gray;
    }

    public class ChartArea
    {
        public string Name { get; set; }

        public Area3DStyle Area3DStyle { get; } = new Area3DStyle();
    }

    public class Area3DStyle
    {
        public bool Enable3D { get; set; }
    }
}
