// Stand-in for MySQL Connector/NET's Entity Framework 6 provider (MySql.Data.Entity), which no registry here
// serves: the EF6 migrations SQL generator for the operations StrokeProtocol's four migrations and EF's
// __MigrationHistory table produce: create table, add, alter and drop column, a migration's own SQL, and the
// history rows (EF hands those over as command trees; their SQL comes from the provider's generator).
// Anything else is refused.
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using MySql.Data.MySqlClient;

namespace MySql.Data.Entity
{
    public class MySqlMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            ProviderManifest = MySqlProviderServices.Instance.GetProviderManifest(providerManifestToken);
            return migrationOperations.Select(o => new MigrationStatement { Sql = Generate(o) }).ToList();
        }

        private string Generate(MigrationOperation operation)
        {
            var create = operation as CreateTableOperation;
            if (create != null)
            {
                var columns = create.Columns.Select(Column).ToList();
                if (create.PrimaryKey != null)
                {
                    columns.Add("PRIMARY KEY (" + string.Join(", ", create.PrimaryKey.Columns.Select(MySqlSqlGenerator.Quote)) + ")");
                }
                return "CREATE TABLE " + Table(create.Name) + " (" + string.Join(", ", columns) + ")";
            }
            var add = operation as AddColumnOperation;
            if (add != null)
            {
                return "ALTER TABLE " + Table(add.Table) + " ADD " + Column(add.Column);
            }
            var alter = operation as AlterColumnOperation;
            if (alter != null)
            {
                // Not strict for this statement: existing values are converted (NULL and text that is no
                // number become 0) instead of failing the migration.
                return "SET STATEMENT sql_mode = '' FOR ALTER TABLE " + Table(alter.Table) + " MODIFY " + Column(alter.Column);
            }
            var drop = operation as DropColumnOperation;
            if (drop != null)
            {
                return "ALTER TABLE " + Table(drop.Table) + " DROP COLUMN " + MySqlSqlGenerator.Quote(drop.Name);
            }
            var sql = operation as SqlOperation;
            if (sql != null)
            {
                return sql.Sql;
            }
            var history = operation as HistoryOperation;
            if (history != null)
            {
                return string.Join(";\n", history.CommandTrees.Select(t => new MySqlSqlGenerator(false).Generate(t)));
            }
            throw new NotSupportedException("MySql.Data.Entity stand-in: migration operation " + operation.GetType().Name);
        }

        private string Column(ColumnModel column)
        {
            var storeType = column.StoreType != null ? BuildStoreTypeUsage(column.StoreType, column) : ProviderManifest.GetStoreType(column.TypeUsage);
            return MySqlSqlGenerator.Quote(column.Name) + " "
                + (storeType != null ? MySqlProviderManifest.TypeSql(storeType) : column.StoreType)
                + (column.IsNullable == false ? " NOT NULL" : " NULL")
                + (column.IsIdentity ? " AUTO_INCREMENT" : "")
                + (column.DefaultValue != null ? " DEFAULT " + MySqlSqlGenerator.Literal(column.DefaultValue)
                    : column.DefaultValueSql != null ? " DEFAULT " + column.DefaultValueSql : "");
        }

        // "dbo.__MigrationHistory": MySQL has no schemas inside a database, the name is the table's.
        private static string Table(string name)
        {
            return MySqlSqlGenerator.Quote(name.Substring(name.LastIndexOf('.') + 1));
        }
    }
}
