// Stand-in for SQL Server, the club's database server, which cannot run here. Startup calls
// UseSqlServer(connection string); this extension sits in Startup's own namespace, so it is the one
// the call finds. When the setting DatabaseProvider is "Sqlite" it hands on to EF Core's SQLite
// provider with the same connection string (e.g. "Data Source=club.db"); otherwise to the real
// SQL Server provider. The setting is read as DatabaseContext reads it for a context made without
// options: appsettings.json in the current directory, then environment variables.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;

namespace PresentationLayer
{
    public static class SqlServerStandIn
    {
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            IConfiguration configuration = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", true)
                .AddEnvironmentVariables()
                .Build();
            if (string.Equals(configuration["DatabaseProvider"], "Sqlite", StringComparison.OrdinalIgnoreCase))
                return optionsBuilder.UseSqlite(connectionString);
            return SqlServerDbContextOptionsExtensions.UseSqlServer(optionsBuilder, connectionString);
        }
    }
}
