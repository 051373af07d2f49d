// AspNetCore's five Razor views, compiled to C# long ago, registered at their view paths.
using Microsoft.AspNetCore.Razor.Hosting;

[assembly: RazorCompiledItem(typeof(AspNetCore.Views_User_Index), "mvc.1.0.view", "/Views/User/Index.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_User_Roles), "mvc.1.0.view", "/Views/User/Roles.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Reservations_Index), "mvc.1.0.view", "/Views/Reservations/Index.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Reservations__LongTermDetailPartial), "mvc.1.0.view", "/Views/Reservations/_LongTermDetailPartial.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Reservations__NoLongTermDetailPartial), "mvc.1.0.view", "/Views/Reservations/_NoLongTermDetailPartial.cshtml")]
