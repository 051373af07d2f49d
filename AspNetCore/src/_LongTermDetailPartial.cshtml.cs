/*
 * Renders a detail block for a recurring reservation from a single Reservation model. It shows the
 * weekday of Start in Czech, the times of day of Start and End, and the court. The dates
 * themselves are left out, so the block describes a weekly slot and not one occurrence.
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2fdb0ddc5778df64cf4437c0110d20e06340a6cb", @"/Views/Reservations/_LongTermDetailPartial.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a7b51ce1e3f7a5c70d9c5f6a3dc07a64ca493d81", @"/Views/_ViewImports.cshtml")]
    public class Views_Reservations__LongTermDetailPartial : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<DataLayer.Models.Reservation>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n<p style=\"text-align:center\">Opakováná rezervace: Ano</p>\r\n<p style=\"text-align:center;\"> Den: ");
#line 2 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\_LongTermDetailPartial.cshtml"
                        // The cs-CZ culture is created here, so the weekday name is Czech whatever
                        // culture the request runs under; a Monday, for example, gives pondělí.
                        // With "dddd", only the full weekday name is taken from Start.
                        Write(Model.Start.ToString("dddd", System.Globalization.CultureInfo.CreateSpecificCulture("cs-CZ")));

#line default
#line hidden
            WriteLiteral(")</p>\r\n<p style=\"text-align:center;\"> Začátek: ");
#line 3 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\_LongTermDetailPartial.cshtml"
                          // "HH:mm" keeps only the 24-hour time, so a start at 2:05 in the
                          // afternoon prints as 14:05.
                          Write(Model.Start.ToString("HH:mm"));

#line default
#line hidden
            WriteLiteral("</p>\r\n<p style=\"text-align:center\">Konec: ");
#line 4 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\_LongTermDetailPartial.cshtml"
                            // The same pattern as Start, so the two times match in form.
                            Write(Model.End.ToString("HH:mm"));

#line default
#line hidden
            WriteLiteral("</p>\r\n<p style=\"text-align:center;\"> Kurt: ");
#line 5 "E:\Dokumenty\Škola\Testovací turnaje\PresentationLayer\Views\Reservations\_LongTermDetailPartial.cshtml"
                        // Write HTML-encodes the court's text form before it reaches the page.
                        Write(Model.Court);

#line default
#line hidden
            WriteLiteral("</p>\r\n\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are filled in by the framework on activation; the body above uses only
        /// Model.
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
