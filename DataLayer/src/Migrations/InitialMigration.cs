using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DataLayer.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20210505180956_InitialMigration")]
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// This first migration's model is the one the snapshot holds.
        /// </summary>
        public override IModel TargetModel => new DatabaseContextModelSnapshot().Model;

        /// <summary>
        /// Tables are created principals first (roles, clients, events, membership types) so that
        /// every foreign key added later points at a table that already exists. Seed rows come
        /// after all tables, and indexes come last.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // String keys are nvarchar(450): 450 characters at 2 bytes each is 900 bytes, the SQL
            // Server limit for an index key, so these columns can be primary keys and carry
            // indexes.
            migrationBuilder.CreateTable(
                name: "AspNetRoles",
                columns: table => new
                {
                    Id = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    NormalizedName = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    ConcurrencyStamp = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AspNetRoles", x => x.Id);
                });

            // Clients serves as the Identity user table, since the user claims, logins, roles and
            // tokens tables all key to it. UserName, PasswordHash and PhoneNumber are non-nullable
            // here, so inserting a user without a password hash or phone number fails in the
            // database.
            migrationBuilder.CreateTable(
                name: "Clients",
                columns: table => new
                {
                    Id = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    FirstName = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    LastName = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    DefaultPassword = table.Column<bool>(type: "bit", nullable: false),
                    UserName = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    NormalizedUserName = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Email = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    NormalizedEmail = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    PasswordHash = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SecurityStamp = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ConcurrencyStamp = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PhoneNumber = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Clients", x => x.Id);
                });

            // Type is tinyint to match the byte-based EventType, and rows store the enum's numeric
            // value.
            migrationBuilder.CreateTable(
                name: "Events",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    Type = table.Column<byte>(type: "tinyint", nullable: false),
                    Start = table.Column<DateTime>(type: "datetime2", nullable: false),
                    End = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndOfApplications = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OrganizerName = table.Column<string>(type: "nvarchar(70)", maxLength: 70, nullable: false),
                    OrganizerPhone = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    Venue = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    EntryFee = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Events", x => x.ID);
                });

            migrationBuilder.CreateTable(
                name: "MembershipTypes",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Type = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    Price = table.Column<int>(type: "int", nullable: false),
                    Validity = table.Column<int>(type: "int", nullable: false),
                    AllSeasonValidity = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MembershipTypes", x => x.ID);
                });

            migrationBuilder.CreateTable(
                name: "News",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Title = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    Text = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    Author = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    DateOfPublish = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_News", x => x.ID);
                });

            migrationBuilder.CreateTable(
                name: "Seasons",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Start = table.Column<DateTime>(type: "datetime2", nullable: false),
                    End = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Seasons", x => x.ID);
                });

            migrationBuilder.CreateTable(
                name: "AspNetRoleClaims",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RoleId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    ClaimType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClaimValue = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AspNetRoleClaims", x => x.Id);
                    // Deleting a role also deletes its claims.
                    table.ForeignKey(
                        name: "FK_AspNetRoleClaims_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserClaims",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    UserId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    ClaimType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClaimValue = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AspNetUserClaims", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AspNetUserClaims_Clients_UserId",
                        column: x => x.UserId,
                        principalTable: "Clients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserLogins",
                columns: table => new
                {
                    LoginProvider = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    ProviderKey = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    ProviderDisplayName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserId = table.Column<string>(type: "nvarchar(450)", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the provider plus the provider's key, so one external login maps
                    // to at most one client, while a client may have several logins.
                    table.PrimaryKey("PK_AspNetUserLogins", x => new { x.LoginProvider, x.ProviderKey });
                    table.ForeignKey(
                        name: "FK_AspNetUserLogins_Clients_UserId",
                        column: x => x.UserId,
                        principalTable: "Clients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserRoles",
                columns: table => new
                {
                    UserId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    RoleId = table.Column<string>(type: "nvarchar(450)", nullable: false)
                },
                constraints: table =>
                {
                    // Each user-role pair can appear only once. Both foreign keys cascade, so
                    // deleting either the role or the client removes the link.
                    table.PrimaryKey("PK_AspNetUserRoles", x => new { x.UserId, x.RoleId });
                    table.ForeignKey(
                        name: "FK_AspNetUserRoles_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AspNetUserRoles_Clients_UserId",
                        column: x => x.UserId,
                        principalTable: "Clients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AspNetUserTokens",
                columns: table => new
                {
                    UserId = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    LoginProvider = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // This key allows one token value per client, provider and token name.
                    table.PrimaryKey("PK_AspNetUserTokens", x => new { x.UserId, x.LoginProvider, x.Name });
                    table.ForeignKey(
                        name: "FK_AspNetUserTokens_Clients_UserId",
                        column: x => x.UserId,
                        principalTable: "Clients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Applications",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ClientID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    EventID = table.Column<int>(type: "int", nullable: false),
                    FirstName = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    LastName = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    Phone = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Applications", x => x.ID);
                    // No delete action is given, so the database rejects deleting a client who
                    // still has applications. Guest applications have a null ClientID and are tied
                    // to no client.
                    table.ForeignKey(
                        name: "FK_Applications_Clients_ClientID",
                        column: x => x.ClientID,
                        principalTable: "Clients",
                        principalColumn: "Id");
                    // Deleting an event deletes all of its applications.
                    table.ForeignKey(
                        name: "FK_Applications_Events_EventID",
                        column: x => x.EventID,
                        principalTable: "Events",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // LongTermReservationID is non-nullable and has no foreign key, so every reservation
            // must carry a value for it.
            migrationBuilder.CreateTable(
                name: "Reservations",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ClientID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    Court = table.Column<int>(type: "int", nullable: false),
                    Start = table.Column<DateTime>(type: "datetime2", nullable: false),
                    End = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EventID = table.Column<int>(type: "int", nullable: true),
                    Info = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LongTerm = table.Column<bool>(type: "bit", nullable: false),
                    LongTermReservationID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Reservations", x => x.ID);
                    // No delete action is given, so a client with reservations cannot be deleted
                    // until they are removed or unlinked.
                    table.ForeignKey(
                        name: "FK_Reservations_Clients_ClientID",
                        column: x => x.ClientID,
                        principalTable: "Clients",
                        principalColumn: "Id");
                    // EventID is nullable and has no delete action. Unlike applications,
                    // reservations are not removed with their event, so deleting an event that
                    // still has reservations fails.
                    table.ForeignKey(
                        name: "FK_Reservations_Events_EventID",
                        column: x => x.EventID,
                        principalTable: "Events",
                        principalColumn: "ID");
                });

            migrationBuilder.CreateTable(
                name: "Memberships",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ClientID = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    MembershipTypeID = table.Column<int>(type: "int", nullable: false),
                    Price = table.Column<int>(type: "int", nullable: false),
                    Start = table.Column<DateTime>(type: "datetime2", nullable: false),
                    End = table.Column<DateTime>(type: "datetime2", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Memberships", x => x.ID);
                    // Deleting a client deletes all of their memberships, past ones included.
                    table.ForeignKey(
                        name: "FK_Memberships_Clients_ClientID",
                        column: x => x.ClientID,
                        principalTable: "Clients",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a membership type deletes every membership of that type, along with
                    // its recorded Price.
                    table.ForeignKey(
                        name: "FK_Memberships_MembershipTypes_MembershipTypeID",
                        column: x => x.MembershipTypeID,
                        principalTable: "MembershipTypes",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // The role IDs and stamps are fixed literals. NormalizedName must equal the
            // upper-cased Name (for example "Předseda" gives "PŘEDSEDA"), because Identity looks
            // roles up by the normalized value.
            migrationBuilder.InsertData(
                table: "AspNetRoles",
                columns: new[] { "Id", "ConcurrencyStamp", "Name", "NormalizedName" },
                values: new object[,]
                {
                    { "1dd4ecc2-68a3-42b4-b4e9-298ef5f50929", "8337e44e-9181-4beb-a9dc-1772e43defbf", "Admin", "ADMIN" },
                    { "29c29825-cac4-46c9-8814-1a3cf0b65046", "a19d8823-1c51-488c-9a8b-29cacc9f28d2", "Předseda", "PŘEDSEDA" },
                    { "e5632574-82aa-4d18-b410-a05d8f671350", "fe4eba15-31a1-46db-ab2d-6b05fed1d59c", "Klient", "KLIENT" },
                    { "fe99ed42-179b-42f0-a192-30dc9ea575f4", "95976ab8-eb95-4405-846d-b9a7e8fae3cc", "Správce", "SPRÁVCE" }
                });

            // NormalizedUserName and NormalizedEmail must be the upper-cased UserName and Email,
            // because sign-in lookups match on them. The Id must stay equal to the UserId in the
            // role link seeded below.
            migrationBuilder.InsertData(
                table: "Clients",
                columns: new[] { "Id", "ConcurrencyStamp", "DefaultPassword", "Email", "FirstName", "LastName", "NormalizedEmail", "NormalizedUserName", "PasswordHash", "PhoneNumber", "SecurityStamp", "UserName" },
                values: new object[] { "429bb3f0-0f1b-423e-a802-7143cbf9765c", "2fe141ac-1443-49d3-bfb9-13854afa6d32", true, "admin@club.example", "Admin", "Admin", "ADMIN@CLUB.EXAMPLE", "ADMIN", "AQAADHGCHSrMJCQREGmY0wWmwhcHf83riKNJZjnrEembdRRf9ggUyAZQcIozc/UG+FTHDExp3iAn2RSnCR==", "789456123", "03368a66-4c27-4fb7-8baa-4bce85756a11", "admin" });

            // IDs 1 and 2 are inserted explicitly into an identity column. SQL Server then
            // continues from the highest value, so the next generated ID is 3.
            migrationBuilder.InsertData(
                table: "MembershipTypes",
                columns: new[] { "ID", "AllSeasonValidity", "Type", "Price", "Validity" },
                values: new object[,]
                {
                    { 1, false, "Týdenní", 150, 0 },
                    { 2, false, "Roční", 1000, 0 }
                });

            // This runs after both the Admin role row and the admin client row are inserted,
            // because both of its foreign keys need their target rows. It makes the seeded user an
            // Admin.
            migrationBuilder.InsertData(
                table: "AspNetUserRoles",
                columns: new[] { "RoleId", "UserId" },
                values: new object[] { "1dd4ecc2-68a3-42b4-b4e9-298ef5f50929", "429bb3f0-0f1b-423e-a802-7143cbf9765c" });

            migrationBuilder.CreateIndex(
                name: "IX_Applications_ClientID",
                table: "Applications",
                column: "ClientID");

            migrationBuilder.CreateIndex(
                name: "IX_Applications_EventID",
                table: "Applications",
                column: "EventID");

            migrationBuilder.CreateIndex(
                name: "IX_Applications_ID",
                table: "Applications",
                column: "ID",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AspNetRoleClaims_RoleId",
                table: "AspNetRoleClaims",
                column: "RoleId");

            // The filter lets any number of roles have a null NormalizedName while keeping
            // non-null values unique. An unfiltered unique index would allow only one NULL.
            migrationBuilder.CreateIndex(
                name: "RoleNameIndex",
                table: "AspNetRoles",
                column: "NormalizedName",
                unique: true,
                filter: "[NormalizedName] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserClaims_UserId",
                table: "AspNetUserClaims",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserLogins_UserId",
                table: "AspNetUserLogins",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserRoles_RoleId",
                table: "AspNetUserRoles",
                column: "RoleId");

            // This index is not unique, so the database accepts two clients with the same email.
            migrationBuilder.CreateIndex(
                name: "EmailIndex",
                table: "Clients",
                column: "NormalizedEmail");

            migrationBuilder.CreateIndex(
                name: "IX_Clients_Id",
                table: "Clients",
                column: "Id",
                unique: true);

            // As with roles, the filter exempts null NormalizedUserName values from uniqueness,
            // while non-null user names stay unique.
            migrationBuilder.CreateIndex(
                name: "UserNameIndex",
                table: "Clients",
                column: "NormalizedUserName",
                unique: true,
                filter: "[NormalizedUserName] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_Events_ID",
                table: "Events",
                column: "ID",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Memberships_ClientID",
                table: "Memberships",
                column: "ClientID");

            migrationBuilder.CreateIndex(
                name: "IX_Memberships_ID",
                table: "Memberships",
                column: "ID",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Memberships_MembershipTypeID",
                table: "Memberships",
                column: "MembershipTypeID");

            migrationBuilder.CreateIndex(
                name: "IX_MembershipTypes_ID",
                table: "MembershipTypes",
                column: "ID",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_News_ID",
                table: "News",
                column: "ID",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Reservations_ClientID",
                table: "Reservations",
                column: "ClientID");

            migrationBuilder.CreateIndex(
                name: "IX_Reservations_EventID",
                table: "Reservations",
                column: "EventID");

            migrationBuilder.CreateIndex(
                name: "IX_Reservations_ID",
                table: "Reservations",
                column: "ID",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Seasons_ID",
                table: "Seasons",
                column: "ID",
                unique: true);
        }

        /// <summary>
        /// Dependent tables are dropped before the tables they reference (Applications before
        /// Clients and Events, for example). Dropping a principal earlier would fail on its foreign
        /// keys, so roles, membership types, clients and events go last.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "Applications");

            migrationBuilder.DropTable(
                name: "AspNetRoleClaims");

            migrationBuilder.DropTable(
                name: "AspNetUserClaims");

            migrationBuilder.DropTable(
                name: "AspNetUserLogins");

            migrationBuilder.DropTable(
                name: "AspNetUserRoles");

            migrationBuilder.DropTable(
                name: "AspNetUserTokens");

            migrationBuilder.DropTable(
                name: "Memberships");

            migrationBuilder.DropTable(
                name: "News");

            migrationBuilder.DropTable(
                name: "Reservations");

            migrationBuilder.DropTable(
                name: "Seasons");

            migrationBuilder.DropTable(
                name: "AspNetRoles");

            migrationBuilder.DropTable(
                name: "MembershipTypes");

            migrationBuilder.DropTable(
                name: "Clients");

            migrationBuilder.DropTable(
                name: "Events");
        }
    }
}
