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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", "cd2806a2eec95367f6361431e726a18dff1857dc", @"/Views/User/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", "a7b51ce1e3f7a5c70d9c5f6a3dc07a64ca493d81", @"/Views/_ViewImports.cshtml")]
    public class Views_User_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<DataLayer.Models.User>>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
WriteLiteral("\r\n<div style=\"margin: auto;margin-bottom:25px;width: 50%;height: auto;text-align:c" +
"enter\">\r\n    ");
            Write(Html.ActionLink("Uživatelé", "Index", "User", null ,new {@class = "btn btn-warning"}));
WriteLiteral("\r\n    ");
            Write(Html.ActionLink("Role uživatelů", "Roles", "User", null ,new {@class = "btn btn-primary", style="margin:auto;"}));
WriteLiteral("\r\n</div>\r\n\r\n<div style=\"text-align:center\">\r\n    ");
            Write(Html.ActionLink("Přidat uživatele", "Create", "User", null ,new {@class = "btn btn-success", style="margin-bottom:20px;"}));
WriteLiteral("\r\n    <h2>Uživatelé</h2>\r\n    ");
            Write(
Html.Grid(Model).Build(columns =>
        {
            columns.Add(model => model.FirstName).Titled("Jméno");
            columns.Add(model => model.LastName).Titled("Příjmení").Sortable(true);;
            columns.Add(model => model.PhoneNumber).Titled("Telefon");
            columns.Add().Encoded(false).RenderedAs(o => Html.ActionLink("Detail","Detail","User",new {id = o.Id},new{@class= "btn btn-primary"}));
            columns.Add().Encoded(false).RenderedAs(o => Html.ActionLink("Upravit","Edit","User",new {id = o.Id},new{@class= "btn btn-primary"}));
            columns.Add().Encoded(false).RenderedAs(o => Html.ActionLink("Změnit heslo","ChangePassword","Account",new {id = o.Id},new{@class= "btn btn-primary"}));
            columns.Add().Encoded(false).RenderedAs(o => Html.ActionLink("Smazat","Delete","User",new {id = o.Id},new{@class= "btn btn-danger"}));
        }).Using(GridFilterMode.Header).Empty("Nenalezeny žádní uživatelé").Pageable(pager =>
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
        public IHtmlHelper<IEnumerable<DataLayer.Models.User>> Html { get; private set; }
    }
}
#pragma warning restore 1591
