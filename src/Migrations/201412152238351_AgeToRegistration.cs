/*
 * Migration that adds an integer Age column to the Registration table and removes it again on
 * rollback.
 */
namespace StrokeProtocol.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AgeToRegistration : DbMigration
    {
        public override void Up()
        {
            // Non-null with default 0, so existing rows get 0.
            AddColumn("Registration", "Age", c => c.Int(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            DropColumn("Registration", "Age");
        }
    }
}
