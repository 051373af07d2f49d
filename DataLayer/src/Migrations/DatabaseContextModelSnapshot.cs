/*
 * Describes, for SQL Server, the full relational model that DatabaseContext maps to. It covers the
 * application's own tables, the ASP.NET Core Identity tables with Client standing in as the user
 * entity, and each column's type, length and nullability, plus keys, indexes, seed rows and
 * foreign keys. EF Core migrations compare the model built from the current code against this
 * description to work out what the next migration must change. BuildModel works in two passes:
 * first every entity's columns, keys, indexes, table name and seed rows, then the relationships
 * between them. Seed rows are linked only through matching Id strings.
 */
using System;
using DataLayer;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DataLayer.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this snapshot to DatabaseContext, so the migrations tooling
    /// uses it when diffing that context and no other.
    /// </summary>
    [DbContext(typeof(DatabaseContext))]
    class DatabaseContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Entities here are named by string rather than by CLR type, so this description stays
        /// readable by the tooling even when the model classes are renamed or change shape.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
            // Model-wide settings: 128 is SQL Server's identifier length limit, and IdentityColumn
            // makes generated int keys IDENTITY columns unless an entity says otherwise.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.13")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Application rows link an Event to a FirstName, LastName and Phone, with ClientID
            // optional, so a row can exist without a client account.
            modelBuilder.Entity("DataLayer.Models.Application", pb =>
                {
                    // ValueGeneratedOnAdd with IdentityColumn means SQL Server assigns the ID on
                    // insert and EF reads it back into the entity after SaveChanges.
                    pb.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    // No IsRequired, so the column is nullable. The length 450 matches the string
                    // Id of Client: 450 nvarchar characters take 900 bytes, which fits SQL
                    // Server's index key size limit.
                    pb.Property<string>("ClientID")
                        .HasColumnType("nvarchar(450)");

                    // A non-nullable int, so every application must name an event; the
                    // relationship below makes it required and cascading.
                    pb.Property<int>("EventID")
                        .HasColumnType("int");

                    // IsRequired makes the column NOT NULL, and nvarchar(30) means a 31-character
                    // name fails at the database when inserted.
                    pb.Property<string>("FirstName")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    pb.Property<string>("LastName")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    pb.Property<string>("Phone")
                        .IsRequired()
                        .HasColumnType("nvarchar(20)")
                        .HasMaxLength(20);

                    pb.HasKey("ID");

                    // Both foreign key columns get their own non-unique index, so lookups of one
                    // client's or one event's applications, and cascade deletes from Event, do not
                    // scan the whole table.
                    pb.HasIndex("ClientID");

                    pb.HasIndex("EventID");

                    pb.HasIndex("ID")
                        .IsUnique();

                    pb.ToTable("Applications");
                });

            // Client is the entity used as the Identity user: its Id, stamps, normalized names and
            // PasswordHash are the Identity columns, and FirstName, LastName, PhoneNumber and
            // DefaultPassword are added to them.
            modelBuilder.Entity("DataLayer.Models.Client", pb =>
                {
                    pb.Property<string>("Id")
                        .HasColumnType("nvarchar(450)");

                    // As a concurrency token, the original ConcurrencyStamp is included in the
                    // WHERE clause of UPDATE and DELETE, so if another writer changed the row
                    // first, zero rows match and EF throws a concurrency exception instead of
                    // overwriting.
                    pb.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken()
                        .HasColumnType("nvarchar(max)");

                    pb.Property<bool>("DefaultPassword")
                        .HasColumnType("bit");

                    pb.Property<string>("Email")
                        .HasColumnType("nvarchar(256)")
                        .HasMaxLength(256);

                    pb.Property<string>("FirstName")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    pb.Property<string>("LastName")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    // NormalizedEmail has a plain, non-unique index (EmailIndex), so the database
                    // itself lets two clients share one email.
                    pb.Property<string>("NormalizedEmail")
                        .HasColumnType("nvarchar(256)")
                        .HasMaxLength(256);

                    pb.Property<string>("NormalizedUserName")
                        .HasColumnType("nvarchar(256)")
                        .HasMaxLength(256);

                    // PasswordHash is NOT NULL here, so a client row cannot be saved without a
                    // hash.
                    pb.Property<string>("PasswordHash")
                        .IsRequired()
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("PhoneNumber")
                        .IsRequired()
                        .HasColumnType("nvarchar(20)")
                        .HasMaxLength(20);

                    pb.Property<string>("SecurityStamp")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("UserName")
                        .IsRequired()
                        .HasColumnType("nvarchar(256)")
                        .HasMaxLength(256);

                    pb.HasKey("Id");

                    pb.HasIndex("Id")
                        .IsUnique();

                    pb.HasIndex("NormalizedEmail")
                        .HasName("EmailIndex");

                    // The unique index is filtered to non-null values. A plain unique index in SQL
                    // Server would allow only one NULL, while with the filter any number of rows
                    // may leave NormalizedUserName NULL and only non-null names must differ.
                    pb.HasIndex("NormalizedUserName")
                        .IsUnique()
                        .HasName("UserNameIndex")
                        .HasFilter("[NormalizedUserName] IS NOT NULL");

                    pb.ToTable("Clients");

                    // The seeded client's Id must stay equal to the UserId in the AspNetUserRoles
                    // seed row below, which is what gives this client the Admin role.
                    // DefaultPassword is seeded as true. Changing any value in this row makes the
                    // next migration emit an update for it.
                    pb.HasData(
                        new 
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

            // Event holds a name, venue, organizer contact, a Start and End time, and optional
            // description and entry fee. Applications and Reservations point to it.
            modelBuilder.Entity("DataLayer.Models.Event", pb =>
                {
                    pb.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    pb.Property<string>("Description")
                        .HasColumnType("nvarchar(max)");

                    // End is NOT NULL, while EndOfApplications is a nullable DateTime and may be
                    // left empty.
                    pb.Property<DateTime>("End")
                        .HasColumnType("datetime2");

                    pb.Property<DateTime?>("EndOfApplications")
                        .HasColumnType("datetime2");

                    // EntryFee is stored as unbounded text, not a number, so no arithmetic or
                    // range is enforced by the database.
                    pb.Property<string>("EntryFee")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    pb.Property<string>("OrganizerName")
                        .IsRequired()
                        .HasColumnType("nvarchar(70)")
                        .HasMaxLength(70);

                    pb.Property<string>("OrganizerPhone")
                        .IsRequired()
                        .HasColumnType("nvarchar(20)")
                        .HasMaxLength(20);

                    pb.Property<DateTime>("Start")
                        .HasColumnType("datetime2");

                    // Type maps to tinyint, so only values 0 to 255 fit; the meaning of each value
                    // is not defined here.
                    pb.Property<byte>("Type")
                        .HasColumnType("tinyint");

                    pb.Property<string>("Venue")
                        .IsRequired()
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    pb.HasKey("ID");

                    pb.HasIndex("ID")
                        .IsUnique();

                    pb.ToTable("Events");
                });

            // Membership ties one Client to one MembershipType for a Start–End period, with its
            // own Price and an int State.
            modelBuilder.Entity("DataLayer.Models.Membership", pb =>
                {
                    pb.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    // Unlike ClientID on Application and Reservation, this ClientID is required,
                    // so every membership belongs to a client.
                    pb.Property<string>("ClientID")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    pb.Property<DateTime>("End")
                        .HasColumnType("datetime2");

                    pb.Property<int>("MembershipTypeID")
                        .HasColumnType("int");

                    // Price is kept as its own column on the membership, separate from
                    // MembershipType.Price, so each membership row carries its own value.
                    pb.Property<int>("Price")
                        .HasColumnType("int");

                    pb.Property<DateTime>("Start")
                        .HasColumnType("datetime2");

                    pb.Property<int>("State")
                        .HasColumnType("int");

                    pb.HasKey("ID");

                    pb.HasIndex("ClientID");

                    pb.HasIndex("ID")
                        .IsUnique();

                    pb.HasIndex("MembershipTypeID");

                    pb.ToTable("Memberships");
                });

            // MembershipType is the catalogue that memberships reference, with a Type label up to
            // 30 characters, a Price and Validity settings.
            modelBuilder.Entity("DataLayer.Models.MembershipType", pb =>
                {
                    pb.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    pb.Property<bool>("AllSeasonValidity")
                        .HasColumnType("bit");

                    pb.Property<int>("Price")
                        .HasColumnType("int");

                    pb.Property<string>("Type")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    pb.Property<int>("Validity")
                        .HasColumnType("int");

                    pb.HasKey("ID");

                    pb.HasIndex("ID")
                        .IsUnique();

                    pb.ToTable("MembershipTypes");

                    // Seed rows set the identity ID explicitly (1 and 2), which the generated
                    // migration inserts with IDENTITY_INSERT on. SQL Server then moves the
                    // identity past the highest inserted value, so the next type added at runtime
                    // gets ID 3.
                    pb.HasData(
                        new 
                        {
                            ID = 1,
                            AllSeasonValidity = false,
                            Price = 150,
                            Type = "Týdenní",
                            Validity = 0
                        },
                        new 
                        {
                            ID = 2,
                            AllSeasonValidity = false,
                            Price = 1000,
                            Type = "Roční",
                            Validity = 0
                        });
                });

            // News items hold a Title and Author of up to 30 characters and a Text of at most 256,
            // so longer text is rejected by the database.
            modelBuilder.Entity("DataLayer.Models.News", pb =>
                {
                    pb.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    pb.Property<string>("Author")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    pb.Property<DateTime>("DateOfPublish")
                        .HasColumnType("datetime2");

                    pb.Property<string>("Text")
                        .IsRequired()
                        .HasColumnType("nvarchar(256)")
                        .HasMaxLength(256);

                    pb.Property<string>("Title")
                        .IsRequired()
                        .HasColumnType("nvarchar(30)")
                        .HasMaxLength(30);

                    pb.HasKey("ID");

                    pb.HasIndex("ID")
                        .IsUnique();

                    pb.ToTable("News");
                });

            // Reservation holds a Court number and a Start–End time, optionally tied to a Client
            // and to an Event.
            modelBuilder.Entity("DataLayer.Models.Reservation", pb =>
                {
                    pb.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    pb.Property<string>("ClientID")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<int>("Court")
                        .HasColumnType("int");

                    pb.Property<DateTime>("End")
                        .HasColumnType("datetime2");

                    // EventID is a nullable int here, unlike Application.EventID, so a reservation
                    // may have no event.
                    pb.Property<int?>("EventID")
                        .HasColumnType("int");

                    pb.Property<string>("Info")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<bool>("LongTerm")
                        .HasColumnType("bit");

                    // LongTermReservationID is a NOT NULL int with no foreign key or index, so
                    // every row must carry some value and the database does not check what it
                    // points to.
                    pb.Property<int>("LongTermReservationID")
                        .HasColumnType("int");

                    pb.Property<DateTime>("Start")
                        .HasColumnType("datetime2");

                    pb.HasKey("ID");

                    pb.HasIndex("ClientID");

                    pb.HasIndex("EventID");

                    pb.HasIndex("ID")
                        .IsUnique();

                    pb.ToTable("Reservations");
                });

            // Season stores a Start–End period with an int Type and is not related to any other
            // table.
            modelBuilder.Entity("DataLayer.Models.Season", pb =>
                {
                    pb.Property<int>("ID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    pb.Property<DateTime>("End")
                        .HasColumnType("datetime2");

                    pb.Property<DateTime>("Start")
                        .HasColumnType("datetime2");

                    pb.Property<int>("Type")
                        .HasColumnType("int");

                    pb.HasKey("ID");

                    pb.HasIndex("ID")
                        .IsUnique();

                    pb.ToTable("Seasons");
                });

            // The standard Identity role table. Roles are looked up by NormalizedName through the
            // unique filtered RoleNameIndex, which works the same way as UserNameIndex on Client.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRole", pb =>
                {
                    pb.Property<string>("Id")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<string>("ConcurrencyStamp")
                        .IsConcurrencyToken()
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("Name")
                        .HasColumnType("nvarchar(256)")
                        .HasMaxLength(256);

                    pb.Property<string>("NormalizedName")
                        .HasColumnType("nvarchar(256)")
                        .HasMaxLength(256);

                    pb.HasKey("Id");

                    pb.HasIndex("NormalizedName")
                        .IsUnique()
                        .HasName("RoleNameIndex")
                        .HasFilter("[NormalizedName] IS NOT NULL");

                    pb.ToTable("AspNetRoles");

                    // Four roles are seeded with fixed Ids. The Admin role's Id is the RoleId used
                    // in the AspNetUserRoles seed row below.
                    pb.HasData(
                        new 
                        {
                            Id = "e5632574-82aa-4d18-b410-a05d8f671350",
                            ConcurrencyStamp = "fe4eba15-31a1-46db-ab2d-6b05fed1d59c",
                            Name = "Klient",
                            NormalizedName = "KLIENT"
                        },
                        new 
                        {
                            Id = "29c29825-cac4-46c9-8814-1a3cf0b65046",
                            ConcurrencyStamp = "a19d8823-1c51-488c-9a8b-29cacc9f28d2",
                            Name = "Předseda",
                            NormalizedName = "PŘEDSEDA"
                        },
                        new 
                        {
                            Id = "fe99ed42-179b-42f0-a192-30dc9ea575f4",
                            ConcurrencyStamp = "95976ab8-eb95-4405-846d-b9a7e8fae3cc",
                            Name = "Správce",
                            NormalizedName = "SPRÁVCE"
                        },
                        new 
                        {
                            Id = "1dd4ecc2-68a3-42b4-b4e9-298ef5f50929",
                            ConcurrencyStamp = "8337e44e-9181-4beb-a9dc-1772e43defbf",
                            Name = "Admin",
                            NormalizedName = "ADMIN"
                        });
                });

            // Role claims hang off a role through the required RoleId. Their int Id is generated
            // by the database.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", pb =>
                {
                    pb.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    pb.Property<string>("ClaimType")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("ClaimValue")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("RoleId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    pb.HasKey("Id");

                    pb.HasIndex("RoleId");

                    pb.ToTable("AspNetRoleClaims");
                });

            // User claims work like role claims, but are keyed to a Client through UserId.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", pb =>
                {
                    pb.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

                    pb.Property<string>("ClaimType")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("ClaimValue")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("UserId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    pb.HasKey("Id");

                    pb.HasIndex("UserId");

                    pb.ToTable("AspNetUserClaims");
                });

            // External logins have no surrogate key: the pair (LoginProvider, ProviderKey) is the
            // key. The same provider key can appear under two providers, but never twice under one
            // provider.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", pb =>
                {
                    pb.Property<string>("LoginProvider")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<string>("ProviderKey")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<string>("ProviderDisplayName")
                        .HasColumnType("nvarchar(max)");

                    pb.Property<string>("UserId")
                        .IsRequired()
                        .HasColumnType("nvarchar(450)");

                    // Both key columns use nvarchar(450), so the composite key is 900 + 900 bytes.
                    // SQL Server accepts this for the clustered key, but only within its wider
                    // limit for composite keys.
                    pb.HasKey("LoginProvider", "ProviderKey");

                    pb.HasIndex("UserId");

                    pb.ToTable("AspNetUserLogins");
                });

            // The join table between Client and IdentityRole that gives a client its roles.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", pb =>
                {
                    pb.Property<string>("UserId")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<string>("RoleId")
                        .HasColumnType("nvarchar(450)");

                    // The key (UserId, RoleId) lets a client hold each role only once. Because
                    // UserId leads the key, lookups by user use the key's index, so only RoleId
                    // needs the separate index below.
                    pb.HasKey("UserId", "RoleId");

                    pb.HasIndex("RoleId");

                    pb.ToTable("AspNetUserRoles");

                    // This row assigns the seeded client to the seeded Admin role by repeating
                    // both of their Id strings. If either Id changes above, this row must change
                    // with it, or the foreign keys fail when seeding.
                    pb.HasData(
                        new 
                        {
                            UserId = "429bb3f0-0f1b-423e-a802-7143cbf9765c",
                            RoleId = "1dd4ecc2-68a3-42b4-b4e9-298ef5f50929"
                        });
                });

            // Tokens are keyed by (UserId, LoginProvider, Name), so each client has at most one
            // token of a given name per provider.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", pb =>
                {
                    pb.Property<string>("UserId")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<string>("LoginProvider")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<string>("Name")
                        .HasColumnType("nvarchar(450)");

                    pb.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    pb.HasKey("UserId", "LoginProvider", "Name");

                    pb.ToTable("AspNetUserTokens");
                });

            // The second pass declares relationships after all entity types, so each HasOne names
            // a type that is already configured.
            modelBuilder.Entity("DataLayer.Models.Application", b =>
                {
                    // No delete behavior is set on this optional link, so the library default for
                    // optional relationships applies, rather than deleting a client's
                    // applications.
                    b.HasOne("DataLayer.Models.Client", "Client")
                        .WithMany("Applications")
                        .HasForeignKey("ClientID");

                    // Required and cascading: deleting an Event deletes its Applications in the
                    // database.
                    b.HasOne("DataLayer.Models.Event", "Event")
                        .WithMany("Applications")
                        .HasForeignKey("EventID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("DataLayer.Models.Membership", b =>
                {
                    // Both links are required and cascading. Deleting a Client removes its
                    // memberships, and deleting a MembershipType removes every membership of that
                    // type.
                    b.HasOne("DataLayer.Models.Client", "Client")
                        .WithMany("Memberships")
                        .HasForeignKey("ClientID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("DataLayer.Models.MembershipType", "Type")
                        .WithMany("Memberships")
                        .HasForeignKey("MembershipTypeID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Both links are optional, with no delete behavior set. The Event side's collection of
            // reservations is named Courts.
            modelBuilder.Entity("DataLayer.Models.Reservation", b =>
                {
                    b.HasOne("DataLayer.Models.Client", "Client")
                        .WithMany("Reservations")
                        .HasForeignKey("ClientID");

                    b.HasOne("DataLayer.Models.Event", "Event")
                        .WithMany("Courts")
                        .HasForeignKey("EventID");
                });

            // The null navigation means IdentityRoleClaim has no reference property back to its
            // role. Deleting a role cascades to its claims.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityRoleClaim<string>", b =>
                {
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", null)
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserClaim<string>", b =>
                {
                    // Claims, logins, tokens and role assignments all point at Client rather than
                    // at an IdentityUser type, because Client is the user entity in this model.
                    b.HasOne("DataLayer.Models.Client", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserLogin<string>", b =>
                {
                    b.HasOne("DataLayer.Models.Client", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // A user-role row depends on both sides, so deleting either the role or the client
            // removes it.
            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserRole<string>", b =>
                {
                    b.HasOne("Microsoft.AspNetCore.Identity.IdentityRole", null)
                        .WithMany()
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("DataLayer.Models.Client", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Microsoft.AspNetCore.Identity.IdentityUserToken<string>", b =>
                {
                    // Deleting a Client also removes all of its stored tokens through this
                    // cascade.
                    b.HasOne("DataLayer.Models.Client", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
