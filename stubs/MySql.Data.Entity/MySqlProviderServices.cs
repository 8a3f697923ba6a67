// Stand-in for MySQL Connector/NET's Entity Framework 6 provider (MySql.Data.Entity), which no registry here
// serves: the EF6 DbProviderServices for "MySql.Data.MySqlClient" over the served MySql.Data driver, with the
// provider manifest (the store types StrokeProtocol's entities and EF's __MigrationHistory table use), the
// creation of the database and its tables, and the driver's name for MariaDB's utf8mb3. Written from EF6's
// provider contract only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace MySql.Data.MySqlClient
{
    /// <summary>
    /// Supplies EF6 with a provider for MySql.Data connections: command definitions whose SQL and
    /// extra parameters come from MySqlSqlGenerator, one fixed provider manifest, and database
    /// existence checks, creation, scripting and deletion run over a server connection with the
    /// database name blanked out. Creation runs CREATE DATABASE first, then one CREATE TABLE per
    /// entity set on a connection to the new database. The static constructor adds a utf8mb3 entry
    /// to the driver's character-set map by reflection, which Connector/NET's provider does not do.
    /// </summary>
    public sealed class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();

        // MariaDB (10.6+) names its system character set "utf8mb3" in the metadata of SHOW WARNINGS,
        // information_schema and the like; MySql.Data 6.9 knows it only as "utf8" and fails reading such a
        // result (e.g. after any statement that leaves a warning). Teach the driver the name once.
        static MySqlProviderServices()
        {
            var field = typeof(MySqlConnection).Assembly.GetType("MySql.Data.MySqlClient.CharSetMap")
                ?.GetField("mapping", BindingFlags.NonPublic | BindingFlags.Static);
            var map = field?.GetValue(null) as IDictionary;
            if (map != null && map.Contains("utf8") && !map.Contains("utf8mb3"))
            {
                map["utf8mb3"] = map["utf8"];
            }
        }

        private MySqlProviderServices()
        {
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var generator = new MySqlSqlGenerator(commandTree.CommandTreeKind != DbCommandTreeKind.Query);
            var command = new MySqlCommand(generator.Generate(commandTree));
            foreach (var p in commandTree.Parameters)
            {
                command.Parameters.Add(MySqlSqlGenerator.Parameter(p.Key, p.Value, null));
            }
            foreach (var p in generator.Parameters)
            {
                command.Parameters.Add(p);
            }
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Always the fixed token, without opening the connection, whereas Connector/NET reads
            // the server version to choose its token.
            return MySqlProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // Any token gives this one manifest.
            return MySqlProviderManifest.Instance;
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            if (connection.State == System.Data.ConnectionState.Open)
            {
                return true;
            }
            var builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
            var name = builder.Database;
            builder.Database = "";
            using (var server = new MySqlConnection(builder.ConnectionString))
            using (var command = new MySqlCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name", server))
            {
                command.Parameters.AddWithValue("@name", name);
                server.Open();
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
            }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
            var name = builder.Database;
            builder.Database = "";
            Execute(builder.ConnectionString, new[] { "CREATE DATABASE " + MySqlSqlGenerator.Quote(name) });
            builder.Database = name;
            Execute(builder.ConnectionString, CreateTables(storeItemCollection));
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            return string.Join(";\n", CreateTables(storeItemCollection));
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
            var name = builder.Database;
            builder.Database = "";
            Execute(builder.ConnectionString, new[] { "DROP DATABASE IF EXISTS " + MySqlSqlGenerator.Quote(name) });
        }

        private static void Execute(string connectionString, IEnumerable<string> statements)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                foreach (var sql in statements)
                {
                    using (var command = new MySqlCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        // One CREATE TABLE per table of the store model: columns, auto-increment identity, primary key.
        private static IEnumerable<string> CreateTables(StoreItemCollection storeItems)
        {
            return storeItems.GetItems<EntityContainer>()
                .SelectMany(c => c.BaseEntitySets.OfType<EntitySet>())
                .Select(set => "CREATE TABLE " + MySqlSqlGenerator.Quote(MySqlSqlGenerator.TableName(set)) + " ("
                    + string.Join(", ", set.ElementType.Properties.Select(p =>
                        MySqlSqlGenerator.Quote(p.Name) + " " + MySqlProviderManifest.TypeSql(p.TypeUsage)
                        + (p.Nullable ? " NULL" : " NOT NULL")
                        + (p.StoreGeneratedPattern == StoreGeneratedPattern.Identity ? " AUTO_INCREMENT" : "")))
                    + ", PRIMARY KEY (" + string.Join(", ", set.ElementType.KeyMembers.Select(k => MySqlSqlGenerator.Quote(k.Name))) + "))")
                .ToList();
        }
    }

    // The store types: bool (tinyint(1)), int, datetime, varchar(n), longtext, longblob.
    internal sealed class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "MariaDB";
        public static readonly MySqlProviderManifest Instance = new MySqlProviderManifest();
        private const int MaxVarchar = 4000;

        private const string Xml =
            "<ProviderManifest Namespace='MySql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>"
            + "<Type Name='bool' PrimitiveTypeKind='Boolean'/>"
            + "<Type Name='int' PrimitiveTypeKind='Int32'/>"
            + "<Type Name='datetime' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision DefaultValue='0' Constant='true'/></FacetDescriptions></Type>"
            + "<Type Name='varchar' PrimitiveTypeKind='String'><FacetDescriptions>"
            + "<MaxLength Minimum='1' Maximum='4000' DefaultValue='4000' Constant='false'/>"
            + "<Unicode DefaultValue='true' Constant='true'/><FixedLength DefaultValue='false' Constant='true'/></FacetDescriptions></Type>"
            + "<Type Name='longtext' PrimitiveTypeKind='String'><FacetDescriptions>"
            + "<MaxLength DefaultValue='2147483647' Constant='true'/>"
            + "<Unicode DefaultValue='true' Constant='true'/><FixedLength DefaultValue='false' Constant='true'/></FacetDescriptions></Type>"
            + "<Type Name='longblob' PrimitiveTypeKind='Binary'><FacetDescriptions>"
            + "<MaxLength DefaultValue='2147483647' Constant='true'/><FixedLength DefaultValue='false' Constant='true'/></FacetDescriptions></Type>"
            + "</Types></ProviderManifest>";

        private MySqlProviderManifest()
            : base(XmlReader.Create(new StringReader(Xml)))
        {
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Connector/NET's manifest serves its store schema definition and mapping here; in
            // this stub every request throws.
            throw new ProviderIncompatibleException("The MySql.Data.Entity stand-in has no schema information (" + informationType + ").");
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (storeType.EdmType.Name)
            {
                case "varchar": return TypeUsage.CreateStringTypeUsage(edm, true, false, MaxLength(storeType) ?? MaxVarchar);
                case "longtext": return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "longblob": return TypeUsage.CreateBinaryTypeUsage(edm, false);
                default: return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var types = StoreTypeNameToStorePrimitiveType;
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(types["bool"]);
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(types["int"]);
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDefaultTypeUsage(types["datetime"]);
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateDefaultTypeUsage(types["longblob"]);
                case PrimitiveTypeKind.String:
                    var length = MaxLength(edmType);
                    return length == null || length > MaxVarchar
                        ? TypeUsage.CreateDefaultTypeUsage(types["longtext"])
                        : TypeUsage.CreateStringTypeUsage(types["varchar"], true, false, length.Value);
            }
            // Kinds such as Decimal, Int64 or Double throw here, where Connector/NET maps them to
            // store types.
            throw new NotSupportedException("The MySql.Data.Entity stand-in has no store type for " + kind + ".");
        }

        private static int? MaxLength(TypeUsage type)
        {
            Facet facet;
            return type.Facets.TryGetValue("MaxLength", false, out facet) && !facet.IsUnbounded && facet.Value is int
                ? (int?)facet.Value
                : null;
        }

        // The column type of a store type in DDL.
        public static string TypeSql(TypeUsage storeType)
        {
            switch (storeType.EdmType.Name)
            {
                case "bool": return "tinyint(1)";
                case "varchar": return "varchar(" + (MaxLength(storeType) ?? MaxVarchar) + ")";
                default: return storeType.EdmType.Name;
            }
        }
    }
}
