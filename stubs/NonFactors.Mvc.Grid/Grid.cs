// Stand-in for the NonFactors.Mvc.Grid package, which no served registry has. It holds only the
// members that the Club's compiled views call and renders a plain HTML table from the model: the
// query string sorts it (sort=<column>&order=asc|desc), filters it (one f<column> text box a column
// in the header, "contains", case-insensitive) and pages it (page=<n>).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace NonFactors.Mvc.Grid
{
    public enum GridFilterMode { Row, Excel, Header }

    public static class GridHtmlExtensions
    {
        public static HtmlGrid<T> Grid<T>(this IHtmlHelper html, IEnumerable<T> source)
        {
            return new HtmlGrid<T>(html.ViewContext.HttpContext.Request.Query, source);
        }
    }

    public class GridPager
    {
        public int RowsPerPage { get; set; } = 20;
        public int CurrentPage { get; set; } = 1;
    }

    public class GridColumn<T>
    {
        internal Func<T, object> Value;
        internal Func<T, object> Render;
        internal object Title;
        internal bool IsSortable;
        internal bool IsEncoded = true;
        internal string Format;

        public GridColumn<T> Titled(object title) { Title = title; return this; }
        public GridColumn<T> Sortable(bool sortable) { IsSortable = sortable; return this; }
        public GridColumn<T> Encoded(bool encoded) { IsEncoded = encoded; return this; }
        public GridColumn<T> RenderedAs(Func<T, object> render) { Render = render; return this; }
        public GridColumn<T> Formatted(string format) { Format = format; return this; }
    }

    public class GridColumns<T> : List<GridColumn<T>>
    {
        public GridColumn<T> Add()
        {
            GridColumn<T> column = new GridColumn<T>();
            Add(column);
            return column;
        }

        public GridColumn<T> Add<TValue>(Expression<Func<T, TValue>> expression)
        {
            // A null met on the way to the value (a reservation of an event has no client) leaves
            // the cell empty.
            Func<T, TValue> value = expression.Compile();
            GridColumn<T> column = Add();
            column.Value = row =>
            {
                try { return value(row); }
                catch (NullReferenceException) { return null; }
            };
            return column;
        }
    }

    public class HtmlGrid<T> : IHtmlContent
    {
        private readonly IQueryCollection query;
        private readonly IEnumerable<T> source;
        private readonly GridColumns<T> columns = new GridColumns<T>();
        private GridPager pager;
        private GridFilterMode? filterMode;
        private string emptyText = "";
        private string css = "";

        public HtmlGrid(IQueryCollection query, IEnumerable<T> source)
        {
            this.query = query;
            this.source = source ?? Enumerable.Empty<T>();
        }

        public HtmlGrid<T> Build(Action<GridColumns<T>> builder) { builder(columns); return this; }
        public HtmlGrid<T> Using(GridFilterMode mode) { filterMode = mode; return this; }
        public HtmlGrid<T> Empty(string text) { emptyText = text; return this; }
        public HtmlGrid<T> Css(string classes) { css = classes; return this; }

        public HtmlGrid<T> Pageable(Action<GridPager> builder)
        {
            pager = new GridPager();
            builder(pager);
            return this;
        }

        private static string Text(object value)
        {
            return value?.ToString() ?? "";
        }

        // The format of Formatted gives the shown and filtered text; sorting keeps the value.
        private static string Text(GridColumn<T> column, object value)
        {
            return column.Format != null && value != null ? string.Format(column.Format, value) : Text(value);
        }

        private string Link(params (string Key, string Value)[] changes)
        {
            Dictionary<string, string> values = query.ToDictionary(q => q.Key, q => q.Value.ToString());
            foreach ((string key, string value) in changes)
            {
                values[key] = value;
            }
            return QueryString.Create(values.Where(v => v.Value != "")).ToString();
        }

        public void WriteTo(TextWriter writer, HtmlEncoder encoder)
        {
            IEnumerable<T> rows = source;
            bool filtered = filterMode == GridFilterMode.Header;
            for (int i = 0; i < columns.Count; i++)
            {
                GridColumn<T> column = columns[i];
                Func<T, object> value = column.Value;
                string filter = query["f" + i];
                if (filtered && value != null && !string.IsNullOrEmpty(filter))
                {
                    // Here a filter is a case-insensitive "contains" match on the cell's formatted
                    // text. In the package, filters work on the column's typed value with their
                    // own operators, and Formatted only changes how the cell is shown.
                    rows = rows.Where(row => Text(column, value(row)).Contains(filter, StringComparison.OrdinalIgnoreCase));
                }
            }

            int.TryParse(query["sort"], out int sort);
            bool descending = query["order"] == "desc";
            if (query.ContainsKey("sort") && sort >= 0 && sort < columns.Count && columns[sort].IsSortable && columns[sort].Value != null)
            {
                Func<T, object> key = columns[sort].Value;
                rows = descending ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default);
            }

            List<T> list = rows.ToList();
            int pages = 1;
            int page = 1;
            if (pager != null)
            {
                pages = Math.Max(1, (list.Count + pager.RowsPerPage - 1) / pager.RowsPerPage);
                page = int.TryParse(query["page"], out int asked) ? asked : pager.CurrentPage;
                page = Math.Clamp(page, 1, pages);
                list = list.Skip((page - 1) * pager.RowsPerPage).Take(pager.RowsPerPage).ToList();
            }

            writer.Write("<form method=\"get\"><table class=\"mvc-grid " + encoder.Encode(css) + "\"><thead><tr>");
            for (int i = 0; i < columns.Count; i++)
            {
                string title = encoder.Encode(Text(columns[i].Title));
                if (columns[i].IsSortable && columns[i].Value != null)
                {
                    string order = sort == i && !descending && query.ContainsKey("sort") ? "desc" : "asc";
                    title = "<a href=\"" + encoder.Encode(Link(("sort", i.ToString()), ("order", order), ("page", ""))) + "\">" + title + "</a>";
                }
                writer.Write("<th>" + title + "</th>");
            }
            writer.Write("</tr>");
            if (filtered)
            {
                writer.Write("<tr>");
                for (int i = 0; i < columns.Count; i++)
                {
                    writer.Write("<th>");
                    // In this stub every column with a value gets a filter box. The package shows
                    // a filter only on columns that are made filterable.
                    if (columns[i].Value != null)
                    {
                        writer.Write("<input type=\"text\" name=\"f" + i + "\" value=\"" + encoder.Encode(query["f" + i].ToString()) + "\" />");
                    }
                    writer.Write("</th>");
                }
                writer.Write("</tr>");
            }
            writer.Write("</thead><tbody>");
            if (list.Count == 0)
            {
                writer.Write("<tr class=\"mvc-grid-empty-row\"><td colspan=\"" + columns.Count + "\">" + encoder.Encode(emptyText) + "</td></tr>");
            }
            foreach (T row in list)
            {
                writer.Write("<tr>");
                foreach (GridColumn<T> column in columns)
                {
                    object value = column.Render != null ? column.Render(row) : column.Value?.Invoke(row);
                    writer.Write("<td>");
                    if (value is IHtmlContent html)
                    {
                        html.WriteTo(writer, encoder);
                    }
                    else
                    {
                        writer.Write(column.IsEncoded ? encoder.Encode(Text(column, value)) : Text(column, value));
                    }
                    writer.Write("</td>");
                }
                writer.Write("</tr>");
            }
            writer.Write("</tbody></table>");
            if (filtered)
            {
                foreach (string key in new[] { "sort", "order" }.Where(query.ContainsKey))
                {
                    writer.Write("<input type=\"hidden\" name=\"" + key + "\" value=\"" + encoder.Encode(query[key].ToString()) + "\" />");
                }
                writer.Write("<button type=\"submit\">Filtrovat</button>");
            }
            if (pages > 1)
            {
                writer.Write("<div class=\"mvc-grid-pager\">");
                for (int p = 1; p <= pages; p++)
                {
                    writer.Write(p == page ? "<span>" + p + "</span> " : "<a href=\"" + encoder.Encode(Link(("page", p.ToString()))) + "\">" + p + "</a> ");
                }
                writer.Write("</div>");
            }
            writer.Write("</form>");
        }
    }
}
