/*
 * Builds the reservations list page: a centred heading, a button linking to the Reservations
 * controller's CourtAvaibility action, and a grid over the Model sequence of reservations.
 * ExecuteAsync writes the fixed HTML and the helper output to the page in order. The grid gets one
 * column per reservation field and three link columns that pass each row's ID to the Detail, Edit
 * and Delete actions. It also has header filters, a Czech message for an empty sequence, and
 * paging at ten rows per page. Both ActionLink and Grid go through the injected Html property,
 * which the framework fills before ExecuteAsync runs.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#line 1 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\_ViewImports.cshtml"
using PresentationLayer;

#line default
#line hidden
#line 1 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\Index.cshtml"
using NonFactors.Mvc.Grid;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"726d9cfec435f69cf0e8e946f34a087aacd2296e", @"/Views/Reservations/Index.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a7b51ce1e3f7a5c70d9c5f6a3dc07a64ca493d81", @"/Views/_ViewImports.cshtml")]
    public class Views_Reservations_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<DataLayer.Models.Reservation>>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing in the body awaits, so the method runs synchronously, and the 1998 warning for
        /// an async method without await is turned off around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n<div style=\"text-align:center\">\r\n    <h2>Rezervace</h2>\r\n    ");
#line 5 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\Index.cshtml"
// The route values are null because creating a reservation needs no id. The class attribute is
// written as @class because class is a C# keyword.
Write(Html.ActionLink("Vytvořit rezervaci", "CourtAvaibility", "Reservations", null, new { @class = "btn btn-success", style = "margin-bottom:20px;"} ));

#line default
#line hidden
            WriteLiteral("\r\n    ");
#line 6 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\Index.cshtml"
Write(Html.Grid(Model).Build(columns =>
{
    // The cell value is the DateTime, only displayed as formatted text, so sorting in the header
    // orders by the date itself.
    columns.Add(model => model.Start).Formatted("{0:dd.MM.yyyy HH:mm}").Titled("Začátek").Sortable(true);
    // The same pattern as Start gives a two-digit day and month, a four-digit year and a 24-hour
    // time, so both columns read alike.
    columns.Add(model => model.End).Formatted("{0:dd.MM.yyyy HH:mm}").Titled("Konec").Sortable(true);
    columns.Add(model => model.Court).Titled("Kurt");
    // The cell shows whether the reservation belongs to an event rather than the EventID itself: a
    // row whose EventID is not null shows Ano, and a null EventID shows Ne.
    columns.Add(model => model.EventID).Titled("Událost").RenderedAs(model => {
        if (model.EventID != null)
            return "Ano";
        else
            return "Ne";
    });
    // A reservation of an event has no Client: the grid leaves these three cells empty.
    columns.Add(model => model.Client.FirstName).Titled("Jméno");
    columns.Add(model => model.Client.LastName).Titled("Příjmení");
    columns.Add(model => model.Client.PhoneNumber).Titled("Telefon");
    // Encoded(false) sends the link markup to the page as HTML instead of escaping it into visible
    // text. The same holds for the two link columns below.
    columns.Add().Encoded(false).RenderedAs(
            model => Html.ActionLink("Více", "Detail", "Reservations", new { id = model.ID }, new { @class = "btn btn-primary" })
        );
    columns.Add().Encoded(false).RenderedAs(
            model => Html.ActionLink("Změnit", "Edit", "Reservations", new { id = model.ID }, new { @class = "btn btn-primary" })
        );
    columns.Add().Encoded(false).RenderedAs(
            model => Html.ActionLink("Smazat", "Delete", "Reservations", new { id = model.ID }, new { @class = "btn btn-danger" })
        );

}).Using(GridFilterMode.Header)
                .Empty("Nenalezeny žádné nadcházející rezervace")
                .Pageable(pager =>
                {
                    // With 25 reservations, ten rows per page gives three pages, the last holding
                    // five rows.
                    pager.RowsPerPage = 10;
                    // The grid opens on the first page.
                    pager.CurrentPage = 1;
                }).Css("text-center"));

#line default
#line hidden
            WriteLiteral("\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the framework when the page is activated, so
        /// they are not null by the time ExecuteAsync uses Html.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<IEnumerable<DataLayer.Models.Reservation>> Html { get; private set; }
    }
}
#pragma warning restore 1591
