using DataLayer;
using DataLayer.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PresentationLayer
{
    /// <summary>
    /// Builds the host with Startup. Before the server takes requests, the database is created when
    /// it is missing and, while the seeded admin still has its default password, that password is
    /// set from the setting "AdminPassword".
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args)
        {
            // DatabaseSetup is registered before the web host, so it starts and completes before
            // the server accepts requests.
            return Host.CreateDefaultBuilder(args)
                .ConfigureServices(services => services.AddHostedService<DatabaseSetup>())
                .ConfigureWebHostDefaults(web => web.UseStartup<Startup>());
        }

        /// <summary>
        /// Needs its own scope because DatabaseContext and UserManager are resolved per scope, not
        /// from the root provider.
        /// </summary>
        private class DatabaseSetup : IHostedService
        {
            private readonly IServiceProvider _services;

            public DatabaseSetup(IServiceProvider services)
            {
                _services = services;
            }

            public async Task StartAsync(CancellationToken cancellationToken)
            {
                using IServiceScope scope = _services.CreateScope();
                // EnsureCreated only creates a missing database. It neither applies migrations nor
                // changes an existing schema.
                scope.ServiceProvider.GetRequiredService<DatabaseContext>().Database.EnsureCreated();
                UserManager<User> users = scope.ServiceProvider.GetRequiredService<UserManager<User>>();
                string password = scope.ServiceProvider.GetRequiredService<IConfiguration>()["AdminPassword"];
                User admin = await users.FindByNameAsync("admin");
                // Nothing happens when there is no "admin" user or when the setting is missing or
                // empty.
                if (admin != null && admin.DefaultPassword && !string.IsNullOrEmpty(password))
                {
                    string token = await users.GeneratePasswordResetTokenAsync(admin);
                    // A password rejected by the Identity validators leaves the old one in place,
                    // reported only in the returned result. DefaultPassword is not changed here,
                    // so the reset runs again on every start while the flag stays set.
                    await users.ResetPasswordAsync(admin, token, password);
                }
            }

            public Task StopAsync(CancellationToken cancellationToken)
            {
                return Task.CompletedTask;
            }
        }
    }
}
