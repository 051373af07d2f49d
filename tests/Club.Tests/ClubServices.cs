using BusinessLayer;
using BusinessLayer.Implementations;
using BusinessLayer.Interfaces;
using DataLayer;
using DataLayer.DAO;
using DataLayer.DAO.Repositories;
using DataLayer.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Club.Tests
{
    /// <summary>
    /// The services joined as Startup joins them, on a fresh SQLite database (in memory unless another
    /// is given), within one request scope.
    /// </summary>
    public sealed class ClubServices : IDisposable
    {
        /// <summary>
        /// An in-memory SQLite database lives only while its connection is open. The connection is
        /// opened here and kept until Dispose, so the schema and data last for the whole test.
        /// </summary>
        private readonly SqliteConnection _connection;
        private readonly ServiceProvider _provider;
        private readonly IServiceScope _scope;

        public ClubServices(string connection = "Data Source=:memory:")
        {
            _connection = new SqliteConnection(connection);
            _connection.Open();
            var services = new ServiceCollection();
            services.AddLogging();
            // The context and its options are scoped and built on the one shared connection.
            services.AddDbContext<DatabaseContext>(o => o.UseSqlite(_connection), ServiceLifetime.Scoped, ServiceLifetime.Scoped);
            services.AddScoped<IAccountManagement, AccountManagement>();
            services.AddScoped<IMembershipManagement, MembershipManagement>();
            services.AddScoped<IManagment<News>, NewsManagement>();
            services.AddScoped<IManagment<Season>, SeasonManagement>();
            services.AddScoped<IReservationManagement, ReservationManagement>();
            services.AddScoped<IEventManagement, EventManagement>();
            services.AddScoped<IApplicationManagement, ApplicationManagement>();
            services.AddScoped<IUserManagement, UserManagement>();
            services.AddScoped<IRepository<User>, UserRepository>();
            services.AddScoped<IRepository<Application>, ApplicationRepository>();
            services.AddScoped<IRepository<News>, NewsRepository>();
            services.AddScoped<IRepository<Reservation>, ReservationRepository>();
            services.AddScoped<IRepository<Event>, EventRepository>();
            services.AddScoped<IRepository<Membership>, MembershipRepository>();
            services.AddScoped<IRepository<MembershipType>, MembershipTypeRepository>();
            services.AddScoped<IRepository<Season>, SeasonRepository>();
            services.AddIdentity<User, IdentityRole>(config =>
            {
                // The default password "Heslo123" meets these rules: 8 characters, a digit and an
                // upper-case letter.
                config.Password.RequiredLength = 6;
                config.Password.RequireDigit = true;
                config.Password.RequireUppercase = true;
                config.Password.RequireNonAlphanumeric = false;
            }).AddEntityFrameworkStores<DatabaseContext>().AddErrorDescriber<LocalizedIdentityErrorDescriber>().AddDefaultTokenProviders();
            _provider = services.BuildServiceProvider();
            // Every Get resolves from this one scope, so all services share one DatabaseContext,
            // and entities a test made stay tracked by it.
            _scope = _provider.CreateScope();
            // This gives services that read the current request a context whose RequestServices is
            // this scope, outside any web request.
            Get<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { RequestServices = _scope.ServiceProvider };
            // EnsureCreated builds the schema straight from the model, seed data included. Tests
            // use MembershipTypeID 1 and a seeded client Id without creating them.
            Get<DatabaseContext>().Database.EnsureCreated();
        }

        public T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

        /// <summary>
        /// A member made through AccountManagement.Register, as the Register page makes one.
        /// </summary>
        public User NewUser(string userName, string password = "Heslo123")
        {
            // The plain password is passed in PasswordHash, which is where Register is given it.
            var user = new User { UserName = userName, FirstName = "Jan", LastName = "Novák", PhoneNumber = "601234567", Email = userName + "@club.example", PasswordHash = password };
            // GetResult rethrows the original exception rather than wrapping it in an
            // AggregateException.
            var result = Get<IAccountManagement>().Register(user).GetAwaiter().GetResult();
            if (!result.Succeeded)
                throw new InvalidOperationException(result.Errors.GetEnumerator().ToString());
            return user;
        }

        public Season OpenSeason(DateTime start, DateTime end)
        {
            var season = new Season { Start = start, End = end };
            // Create returns "Ok" on success. Any other string is an error message.
            if (Get<IManagment<Season>>().Create(season) != "Ok")
                throw new InvalidOperationException("season");
            return season;
        }

        public void Dispose()
        {
            // The scope and provider go first and the connection last, because the context built
            // from them uses it.
            _scope.Dispose();
            _provider.Dispose();
            _connection.Dispose();
        }
    }
}
