/*
 * Renders a detail block for a one-off reservation from a single Reservation model, showing Start,
 * End and the court. Unlike the recurring variant, the full date and time values are written with
 * no format pattern, so the visible text depends on the culture in effect for the request.
 */
namespace AspNetCore
{
    #line hidden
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1e154cafa19f82305aa5e6d0209bea0ed839ab5b", @"/Views/Reservations/_NoLongTermDetailPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a7b51ce1e3f7a5c70d9c5f6a3dc07a64ca493d81", @"/Views/_ViewImports.cshtml")]
    public class Views_Reservations__NoLongTermDetailPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<DataLayer.Models.Reservation>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The method has no await, so it writes the four pieces in order and finishes
        /// synchronously.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n<p style=\"text-align:center\">Opakováná rezervace: Ne</p>\r\n<p style=\"text-align:center;\"> Začátek: ");
#line 2 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\_NoLongTermDetailPartial.cshtml"
                          // With no format string, the DateTime is turned to text by its default
                          // conversion, giving both date and time.
                          Write(Model.Start);

#line default
#line hidden
            WriteLiteral("</p>\r\n<p style=\"text-align:center\">Konec: ");
#line 3 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\_NoLongTermDetailPartial.cshtml"
                            // End is written the same way as Start, so the two lines share one
                            // format.
                            Write(Model.End);

#line default
#line hidden
            WriteLiteral("</p>\r\n<p style=\"text-align:center;\"> Kurt: ");
#line 4 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\_NoLongTermDetailPartial.cshtml"
                        // Write HTML-encodes the text form of Court.
                        Write(Model.Court);

#line default
#line hidden
            WriteLiteral("</p>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the framework when the page is activated; the body above does not use them.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<DataLayer.Models.Reservation> Html { get; private set; }
    }
}
#pragma warning restore 1591
