/*
 * Adds CT scan findings to LabsAndInvestigation: four non-nullable boolean flags plus a free-text
 * CTScanOther column. Down removes the same five columns in reverse order.
 */
namespace StrokeProtocol.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CTScanToLabs : DbMigration
    {
        public override void Up()
        {
            AddColumn("LabsAndInvestigation", "CTScanHemorrhage", c => c.Boolean(nullable: false));
            AddColumn("LabsAndInvestigation", "CTScanEarly", c => c.Boolean(nullable: false));
            AddColumn("LabsAndInvestigation", "CTScanHyperdense", c => c.Boolean(nullable: false));
            AddColumn("LabsAndInvestigation", "CTScanOldRemoteIschemia", c => c.Boolean(nullable: false));
            // unicode: false requests a non-Unicode string column; no length or nullability is
            // given, so the provider's defaults apply.
            AddColumn("LabsAndInvestigation", "CTScanOther", c => c.String(unicode: false));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("LabsAndInvestigation", "CTScanOther");
            DropColumn("LabsAndInvestigation", "CTScanOldRemoteIschemia");
            DropColumn("LabsAndInvestigation", "CTScanHyperdense");
            DropColumn("LabsAndInvestigation", "CTScanEarly");
            DropColumn("LabsAndInvestigation", "CTScanHemorrhage");
        }
    }
}
