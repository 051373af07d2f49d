#pragma warning disable 1591

namespace AspNetCore
{
    using PresentationLayer;
    using PresentationLayer.Models;
    using PresentationLayer.Models.UserModels;
    using DataLayer.Models;
    using System.Linq.Expressions;
    using NonFactors.Mvc.Grid;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", "5963d65a455f4136cc0fd254e5bf8a3a080517d0", @"/Views/User/Roles.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", "a7b51ce1e3f7a5c70d9c5f6a3dc07a64ca493d81", @"/Views/_ViewImports.cshtml")]
    public class Views_User_Roles : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<PresentationLayer.Models.UserModels.UsersRole>>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
WriteLiteral("\r\n<div style=\"margin: auto;margin-bottom:25px;width: 50%;height: auto;text-align:c" +
"enter\">\r\n    ");
            Write(Html.ActionLink("Uživatelé", "Index", "User", null ,new {@class = "btn btn-primary"}));
WriteLiteral("\r\n    ");
            Write(Html.ActionLink("Role uživatelů", "Roles", "User", null ,new {@class = "btn btn-warning", style="margin:auto;"}));
WriteLiteral("\r\n</div>\r\n\r\n<div style=\"text-align:center\">\r\n    <h2>Role uživatelů</h2>\r\n    ");
            Write(
Html.Grid(Model).Build(columns =>
            {
                columns.Add(model => model.User.FirstName).Titled("Jméno");
                columns.Add(model => model.User.LastName).Titled("Příjmení");
                columns.Add(model => model.Role).Titled("Role").Sortable(true);
                columns.Add().Encoded(false).RenderedAs(o => Html.ActionLink("Změnit roli", "SetRole", "User", new {id = o.User.Id}, new {@class = "btn btn-primary"}));
            })
.Using(GridFilterMode.Header).Empty("Nenalezeni žádní uživatelé").Pageable(pager =>
        {
            pager.RowsPerPage = 5;
            pager.CurrentPage = 1;
        }).Css("text-center")
        );
WriteLiteral("\r\n</div>");
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<IEnumerable<PresentationLayer.Models.UserModels.UsersRole>> Html { get; private set; }
    }
}
#pragma warning restore 1591
