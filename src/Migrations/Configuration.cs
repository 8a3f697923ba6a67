/*
 * Migration settings for fpStrokeProtocolDbContext: automatic migrations are off, so schema
 * changes come only from explicit migration classes, and SQL is produced by the MySQL generator.
 */
using System.Data.Entity.Migrations;
using MySql.Data.Entity;

namespace StrokeProtocol.Migrations
{
    using System.Data.Entity;

    internal sealed class Configuration : DbMigrationsConfiguration<fpStrokeProtocolDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            SetSqlGenerator("MySql.Data.MySqlClient", new MySqlMigrationSqlGenerator());
        }

        protected override void Seed(fpStrokeProtocolDbContext context)
        {
        }
    }
}
