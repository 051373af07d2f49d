/*
 * Configures the web application. The constructor starts MembershipWatcher. ConfigureServices then
 * registers the SQL Server database context, the business services, the repositories, Identity
 * with its password and cookie rules, and MVC controllers with views. Configure builds the request
 * pipeline: it handles errors according to the environment, forces HTTPS and serves static files.
 * It then routes, authenticates and authorizes each request before dispatching it to a controller
 * through the default route.
 */
using BusinessLayer;
using BusinessLayer.Implementations;
using BusinessLayer.Interfaces;
using DataLayer;
using DataLayer.DAO;
using DataLayer.DAO.Repositories;
using DataLayer.Models;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace PresentationLayer
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
            // This runs when the host constructs Startup, before any services are registered; what
            // it runs is defined in MembershipWatcher.
            MembershipWatcher.Start();
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            // Registers DatabaseContext against SQL Server using the "connection" connection
            // string; both the context and its options are scoped, so each request gets its own
            // context.
            services
                .AddDbContext<DatabaseContext>((config) =>
                {
                    config.UseSqlServer(Configuration.GetConnectionString("connection"));
                }, ServiceLifetime.Scoped, ServiceLifetime.Scoped);

            // Each business service is scoped, one instance per request, matching the lifetime of
            // the scoped repositories and DatabaseContext registered here.
            services.AddScoped<IAccountManagement, AccountManagement>();
            services.AddScoped<IMembershipManagement, MembershipManagement>();
            services.AddScoped<IManagment<News>, NewsManagement>();
            services.AddScoped<IManagment<Season>, SeasonManagement>();
            services.AddScoped<IReservationManagement, ReservationManagement>();
            services.AddScoped<IEventManagement, EventManagement>();
            services.AddScoped<IApplicationManagement, ApplicationManagement>();
            services.AddScoped<IUserManagement, UserManagement>();

            // Repositories are resolved by entity type through IRepository<T>, each with one
            // instance per request.
            services.AddScoped<IRepository<User>, UserRepository>();
            services.AddScoped<IRepository<Application>, ApplicationRepository>();
            services.AddScoped<IRepository<News>, NewsRepository>();
            services.AddScoped<IRepository<Reservation>, ReservationRepository>();
            services.AddScoped<IRepository<Event>, EventRepository>();
            services.AddScoped<IRepository<Membership>, MembershipRepository>();
            services.AddScoped<IRepository<MembershipType>, MembershipTypeRepository>();
            services.AddScoped<IRepository<Season>, SeasonRepository>();
            // Identity stores users and roles through Entity Framework in DatabaseContext and
            // reports errors through LocalizedIdentityErrorDescriber; the default token providers
            // supply tokens such as those used for password reset.
            services.AddIdentity<User, IdentityRole>((config) =>
            {
                // Passwords need at least six characters with a digit and an uppercase letter but
                // no symbol, so "Kurt123" passes and "kurt123" fails for lack of a capital.
                config.Password.RequiredLength = 6;
                config.Password.RequireDigit = true;
                config.Password.RequireUppercase = true;
                config.Password.RequireNonAlphanumeric = false;
            }).AddEntityFrameworkStores<DatabaseContext>().AddErrorDescriber<LocalizedIdentityErrorDescriber>().AddDefaultTokenProviders();

            services.ConfigureApplicationCookie(config =>
            {
                config.Cookie.Name = "ReservationSystemCookie";
                // The authentication ticket lasts five minutes, and the cookie handler's default
                // sliding expiration renews it on requests made after half of that time.
                config.ExpireTimeSpan = System.TimeSpan.FromMinutes(5);
                // HttpOnly keeps the cookie out of reach of page scripts.
                config.Cookie.HttpOnly = true;
                // Login redirects carry the requested path in the standard ReturnUrl query
                // parameter.
                config.ReturnUrlParameter = CookieAuthenticationDefaults.ReturnUrlParameter;
                // Signed-in users who lack permission are redirected here instead of to the
                // default access-denied path.
                config.AccessDeniedPath = "/Home/Unauthorized";
            });
      
            services.AddControllersWithViews();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // Detailed exception pages appear only in Development; elsewhere, errors go to
            // /Home/Error and HSTS tells browsers to keep using HTTPS.
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Home/Error");
                app.UseHsts();
            }

            app.UseHttpsRedirection();
            app.UseStaticFiles();

            // The order matters: routing picks the endpoint first, authentication then sets the
            // user, and authorization checks that user against the endpoint before UseEndpoints
            // runs it.
            app.UseRouting();

            app.UseAuthentication();
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                // Under this conventional route, "/" maps to Home/Index and "/Reservation/Edit/5"
                // maps to the Edit action of the Reservation controller with id 5.
                endpoints.MapControllerRoute(
                    name: "default",
                    pattern: "{controller=Home}/{action=Index}/{id?}");
            });
        }
    }
}
