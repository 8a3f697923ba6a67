/*
 * Adds a non-nullable boolean WokeWithSymptoms column to the Registration table on upgrade, and
 * drops it again on downgrade.
 */
namespace StrokeProtocol.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class wokewithsympt : DbMigration
    {
        public override void Up()
        {
            AddColumn("Registration", "WokeWithSymptoms", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("Registration", "WokeWithSymptoms");
        }
    }
}
