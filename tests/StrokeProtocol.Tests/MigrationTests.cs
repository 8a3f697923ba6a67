/*
 * Checks the upgrade path of run/migrate.sh. The test builds today's tables, rolls them back with
 * Before, runs the script, and compares the column lists from information_schema and the ids in
 * __MigrationHistory. It then opens the upgraded database the way the pages do, reads the old
 * rows, round-trips new ones, and runs the script once more to show that a second run changes
 * nothing. Columns and Snapshot each turn schema state into one string, so plain string asserts
 * can compare it.
 */
using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Xunit;

namespace StrokeProtocol.Tests
{
    public class MigrationTests
    {

        // Turns the tables the plug-in creates today back into their shape from before the four migrations (what their
        // Down methods do), with one old row each and no history table.
        private const string Before = @"DROP TABLE __MigrationHistory;
            ALTER TABLE registration DROP WokeWithSymptoms, DROP Age;
            ALTER TABLE labsandinvestigation DROP CTScanHemorrhage, DROP CTScanEarly, DROP CTScanHyperdense, DROP CTScanOldRemoteIschemia,
                DROP CTScanOther, DROP ECGAddInfo, DROP CTScanAddInfo, MODIFY ECGOther varchar(1024) NOT NULL;
            INSERT INTO registration (DocumentID, HandednessRight, HandednessLeft, HandednessUnknown, OnsetWitnessed, LastSeenWell, ArrivalAtED, ConsutBegan, CTHead)
                VALUES (7, 1, 0, 0, 1, '2014-12-01 10:00', '2014-12-01 11:00', '2014-12-01 11:10', '2014-12-01 11:20');
            INSERT INTO labsandinvestigation (DocumentID, Glucose, ECGNormal, ECGAtrialFibrillation, ECGAtrialFlutter, ECGIschemicChanges, ECGOther)
                VALUES (7, '5.1', 1, 0, 0, 0, 'ST elevation')";

        /// <summary>
        /// Gives one string of "name type[ not null]" entries in column order, such as "Age int(11)
        /// not null". The table name is joined into the query text, so callers pass a bare table
        /// name.
        /// </summary>
        private static string Columns(string table)
        {
            return (string)MariaDb.Scalar("SELECT CONVERT(GROUP_CONCAT(column_name, ' ', column_type, IF(is_nullable = 'NO', ' not null', '') ORDER BY ordinal_position SEPARATOR ', ') USING utf8mb4)"
                + " FROM information_schema.columns WHERE table_schema = 'strokeprotocol' AND table_name = '" + table + "'");
        }

        /// <summary>
        /// Joins with ' | ' every column of the schema, every history row together with an MD5 of
        /// its stored model, and the row counts of registration and labsandinvestigation. Two equal
        /// snapshots therefore mean that no column, history row, model or row count changed in
        /// between.
        /// </summary>
        private static string Snapshot()
        {
            return (string)MariaDb.Scalar("SELECT CONVERT(CONCAT_WS(' | ', (SELECT GROUP_CONCAT(table_name, '.', column_name, ' ', column_type ORDER BY table_name, ordinal_position)"
                + " FROM information_schema.columns WHERE table_schema = 'strokeprotocol'), (SELECT GROUP_CONCAT(MigrationId, ContextKey, MD5(Model)) FROM __MigrationHistory),"
                + " (SELECT COUNT(*) FROM registration), (SELECT COUNT(*) FROM labsandinvestigation)) USING utf8mb4)");
        }

        [Fact]
        public void TheReadmeCommandBringsAnOldDatabaseUpToDate()
        {
            // Dropping the database after Fresh makes Database.Create build the tables of today's
            // model, which is the shape that Before then undoes.
            MariaDb.Fresh();
            MariaDb.DropDatabase();
            using (var context = new fpStrokeProtocolDbContext())
                context.Database.Create();
            MariaDb.Scalar(Before);
            Assert.EndsWith("OnsetWitnessed tinyint(1) not null, LastSeenWell datetime not null, ArrivalAtED datetime not null, ConsutBegan datetime not null, CTHead datetime not null", Columns("registration"));
            Assert.EndsWith("ECGIschemicChanges tinyint(1) not null, ECGOther varchar(1024) not null", Columns("labsandinvestigation"));

            MariaDb.Run("bash", Path.Combine("run", "migrate.sh"));
            // The added columns follow the old ones, and ECGOther has turned from varchar(1024)
            // into tinyint(1), matching the bool that the entity reads below.
            Assert.EndsWith("CTHead datetime not null, WokeWithSymptoms tinyint(1) not null, Age int(11) not null", Columns("registration"));
            Assert.EndsWith("ECGIschemicChanges tinyint(1) not null, ECGOther tinyint(1) not null, CTScanHemorrhage tinyint(1) not null, CTScanEarly tinyint(1) not null,"
                + " CTScanHyperdense tinyint(1) not null, CTScanOldRemoteIschemia tinyint(1) not null, CTScanOther tinyint(1) not null, ECGAddInfo varchar(1024) not null,"
                + " CTScanAddInfo varchar(1024) not null", Columns("labsandinvestigation"));
            // All four migrations must be recorded under the migrations configuration's context
            // key; a missing or extra id changes the joined string.
            Assert.Equal("201412091910502_wokewithsympt,201412152238351_AgeToRegistration,201412170025166_CTScanToLabs,201412172111321_OthersToLabs",
                MariaDb.Scalar("SELECT CONVERT(GROUP_CONCAT(MigrationId ORDER BY MigrationId) USING utf8mb4) FROM __MigrationHistory WHERE ContextKey = 'StrokeProtocol.Migrations.Configuration'"));

            // The pages' first use (their initializer checks the model against the last migration's), then a round trip.
            Database.SetInitializer(new StrokeProtocolDbContextInitializer());
            using (var scope = new UnitOfWorkScope())
            {
                ((DbContext)scope.DbContext).Database.Initialize(true);
                // Row 7 from Before must survive the upgrade. CTHead is kept, Age is 0 from the
                // new not-null column, and the old ECGOther text is now in ECGAddInfo with
                // ECGOther set true. CTScanAddInfo is empty, so the joined string is 'ST elevation
                // / '.
                var old = scope.DbContext.Registrations.Single(r => r.DocumentID == 7);
                Assert.Equal(new DateTime(2014, 12, 1, 11, 20, 0), old.CTHead);
                Assert.Equal(0, old.Age);
                var oldLabs = scope.DbContext.LabsAndInvestigations.Single(l => l.DocumentID == 7);
                Assert.Equal("5.1", oldLabs.Glucose);
                Assert.True(oldLabs.ECGOther && !oldLabs.CTScanOther);
                Assert.Equal("ST elevation / ", oldLabs.ECGAddInfo + " / " + oldLabs.CTScanAddInfo);
                scope.DbContext.Add(new Registration { DocumentID = 8, Age = 64, WokeWithSymptoms = true, LastSeenWell = new DateTime(2014, 12, 18, 6, 0, 0) });
                scope.DbContext.Add(new LabsAndInvestigation { DocumentID = 8, ECGOther = true, ECGAddInfo = "long QT", CTScanHyperdense = true, CTScanOther = true, CTScanAddInfo = "old infarct" });
                scope.SaveChanges();
            }
            using (var scope = new UnitOfWorkScope())
            {
                var registration = scope.DbContext.Registrations.Single(r => r.DocumentID == 8);
                Assert.True(registration.WokeWithSymptoms && registration.Age == 64);
                var labs = scope.DbContext.LabsAndInvestigations.Single(l => l.DocumentID == 8);
                Assert.True(labs.ECGOther && labs.CTScanHyperdense && labs.CTScanOther && !labs.CTScanEarly);
                Assert.Equal("long QT / old infarct", labs.ECGAddInfo + " / " + labs.CTScanAddInfo);
            }

            // Running the script again on an up-to-date database must leave the snapshot exactly
            // as it was.
            var snapshot = Snapshot();
            MariaDb.Run("bash", Path.Combine("run", "migrate.sh"));
            Assert.Equal(snapshot, Snapshot());
        }
    }
}
