/*
 * Migration that turns the free-text ECGOther and CTScanOther columns into yes/no flags and moves
 * their text into new ECGAddInfo and CTScanAddInfo columns.
 */
namespace StrokeProtocol.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class OthersToLabs : DbMigration
    {
        public override void Up()
        {
            AddColumn("LabsAndInvestigation", "ECGAddInfo", c => c.String(nullable: false, maxLength: 1024));
            AddColumn("LabsAndInvestigation", "CTScanAddInfo", c => c.String(nullable: false, maxLength: 1024));
            // Runs after the new columns exist and before the retyping, so the old text is copied
            // before it is overwritten; ECGOther 'flutter' gives ECGAddInfo 'flutter' and ECGOther
            // '1', while NULL or '' gives '' and '0'.
            Sql("UPDATE LabsAndInvestigation SET ECGAddInfo = IFNULL(ECGOther, ''), ECGOther = IF(IFNULL(ECGOther, '') = '', '0', '1'), CTScanAddInfo = IFNULL(CTScanOther, ''), CTScanOther = IF(IFNULL(CTScanOther, '') = '', '0', '1')");
            AlterColumn("LabsAndInvestigation", "ECGOther", c => c.Boolean(nullable: false));
            AlterColumn("LabsAndInvestigation", "CTScanOther", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("LabsAndInvestigation", "CTScanOther", c => c.String(nullable: false, maxLength: 1024));
            AlterColumn("LabsAndInvestigation", "ECGOther", c => c.String(nullable: false, maxLength: 1024));
            DropColumn("LabsAndInvestigation", "CTScanAddInfo");
            DropColumn("LabsAndInvestigation", "ECGAddInfo");
        }
    }
}
