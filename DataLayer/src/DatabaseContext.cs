using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;

namespace DataLayer
{
    /// <summary>
    /// The club's database: Identity's tables (users in Clients) and the club's own tables.
    /// </summary>
    public class DatabaseContext : IdentityDbContext<User>
    {
        /// <summary>
        /// Clients and Identity's Users both map to the "Clients" table set up below.
        /// </summary>
        public DbSet<User> Clients { get; set; }
        public DbSet<Application> Applications { get; set; }
        public DbSet<Event> Events { get; set; }
        public DbSet<Membership> Memberships { get; set; }
        public DbSet<MembershipType> MembershipTypes { get; set; }
        public DbSet<News> News { get; set; }
        public DbSet<Reservation> Reservations { get; set; }
        public DbSet<Season> Seasons { get; set; }

        public DatabaseContext()
        {
        }

        public DatabaseContext(DbContextOptions<DatabaseContext> options) : base(options)
        {
        }

        /// <summary>
        /// A context made without options (MembershipWatcher's) reads the web host's settings:
        /// appsettings.json in the current directory, then environment variables. The connection
        /// string "connection" and DatabaseProvider ("Sqlite", else SQL Server) decide the database.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // A context built with options is already configured, so settings are read only for
            // one built without them.
            if (optionsBuilder.IsConfigured)
                return;
            IConfiguration configuration = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", true)
                .AddEnvironmentVariables()
                .Build();
            string connection = configuration.GetConnectionString("connection");
            // Case is ignored; any other value, or none, selects SQL Server.
            if (string.Equals(configuration["DatabaseProvider"], "Sqlite", StringComparison.OrdinalIgnoreCase))
                optionsBuilder.UseSqlite(connection);
            else
                optionsBuilder.UseSqlServer(connection);
        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Identity's mapping must come first; the User settings below then override it.
            base.OnModelCreating(builder);

            builder.Entity<User>(e =>
            {
                e.ToTable("Clients");
                e.Property(u => u.UserName).IsRequired();
                e.Property(u => u.PasswordHash).IsRequired();
                e.Property(u => u.PhoneNumber).IsRequired().HasMaxLength(20);
                e.HasIndex(u => u.Id).IsUnique();
                // These properties get no columns, so values set on them are not stored.
                e.Ignore(u => u.AccessFailedCount);
                e.Ignore(u => u.EmailConfirmed);
                e.Ignore(u => u.LockoutEnabled);
                e.Ignore(u => u.LockoutEnd);
                e.Ignore(u => u.PhoneNumberConfirmed);
                e.Ignore(u => u.TwoFactorEnabled);
                // Seed values must stay constant: a changed key, stamp or hash makes the next
                // migration update the row.
                e.HasData(new
                {
                    Id = "429bb3f0-0f1b-423e-a802-7143cbf9765c",
                    ConcurrencyStamp = "2fe141ac-1443-49d3-bfb9-13854afa6d32",
                    DefaultPassword = true,
                    Email = "admin@club.example",
                    FirstName = "Admin",
                    LastName = "Admin",
                    NormalizedEmail = "ADMIN@CLUB.EXAMPLE",
                    NormalizedUserName = "ADMIN",
                    PasswordHash = "AQAAIHXXNQiYXCBWZEyN1bLbxslDe59fgUSGMqmoAwxxbRZg3zcEaHIEmEqwe/KL+APPUDte4lFx9FNcMB==",
                    PhoneNumber = "789456123",
                    SecurityStamp = "03368a66-4c27-4fb7-8baa-4bce85756a11",
                    UserName = "admin"
                });
            });

            builder.Entity<Application>().HasIndex(a => a.ID).IsUnique();
            builder.Entity<Event>().HasIndex(e => e.ID).IsUnique();
            builder.Entity<Membership>().HasIndex(m => m.ID).IsUnique();
            builder.Entity<MembershipType>().HasIndex(t => t.ID).IsUnique();
            builder.Entity<News>().HasIndex(n => n.ID).IsUnique();
            builder.Entity<Reservation>().HasIndex(r => r.ID).IsUnique();
            builder.Entity<Season>().HasIndex(s => s.ID).IsUnique();

            builder.Entity<Application>().HasOne(a => a.Client).WithMany(u => u.Applications).HasForeignKey(a => a.ClientID);
            // Deleting an event deletes its applications; deleting a client or a membership type
            // deletes their memberships.
            builder.Entity<Application>().HasOne(a => a.Event).WithMany(e => e.Applications).HasForeignKey(a => a.EventID).OnDelete(DeleteBehavior.Cascade);
            builder.Entity<Membership>().HasOne(m => m.Client).WithMany(u => u.Memberships).HasForeignKey(m => m.ClientID).OnDelete(DeleteBehavior.Cascade);
            builder.Entity<Membership>().HasOne(m => m.Type).WithMany(t => t.Memberships).HasForeignKey(m => m.MembershipTypeID).OnDelete(DeleteBehavior.Cascade);
            builder.Entity<Reservation>().HasOne(r => r.Client).WithMany(u => u.Reservations).HasForeignKey(r => r.ClientID);
            builder.Entity<Reservation>().HasOne(r => r.Event).WithMany(e => e.Courts).HasForeignKey(r => r.EventID);

            // Seeded with fixed IDs; changing them alters the next migration.
            builder.Entity<MembershipType>().HasData(
                new MembershipType { ID = 1, AllSeasonValidity = false, Price = 150, Name = "Týdenní", Validity = 0 },
                new MembershipType { ID = 2, AllSeasonValidity = false, Price = 1000, Name = "Roční", Validity = 0 });

            // NormalizedName is the uppercase form Identity looks a role up by, so a renamed role
            // needs both fields changed.
            builder.Entity<IdentityRole>().HasData(
                new IdentityRole { Id = "e5632574-82aa-4d18-b410-a05d8f671350", ConcurrencyStamp = "fe4eba15-31a1-46db-ab2d-6b05fed1d59c", Name = "Klient", NormalizedName = "KLIENT" },
                new IdentityRole { Id = "29c29825-cac4-46c9-8814-1a3cf0b65046", ConcurrencyStamp = "a19d8823-1c51-488c-9a8b-29cacc9f28d2", Name = "Předseda", NormalizedName = "PŘEDSEDA" },
                new IdentityRole { Id = "fe99ed42-179b-42f0-a192-30dc9ea575f4", ConcurrencyStamp = "95976ab8-eb95-4405-846d-b9a7e8fae3cc", Name = "Správce", NormalizedName = "SPRÁVCE" },
                new IdentityRole { Id = "1dd4ecc2-68a3-42b4-b4e9-298ef5f50929", ConcurrencyStamp = "8337e44e-9181-4beb-a9dc-1772e43defbf", Name = "Admin", NormalizedName = "ADMIN" });

            // Gives the seeded admin the Admin role; both IDs must equal those seeded above.
            builder.Entity<IdentityUserRole<string>>().HasData(
                new IdentityUserRole<string> { UserId = "429bb3f0-0f1b-423e-a802-7143cbf9765c", RoleId = "1dd4ecc2-68a3-42b4-b4e9-298ef5f50929" });
        }
    }
}
