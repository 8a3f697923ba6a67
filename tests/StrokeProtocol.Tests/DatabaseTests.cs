/*
 * Exercises the plug-in's data layer straight against MariaDB, with no page in between. Each test
 * opens a UnitOfWorkScope, works through scope.DbContext and saves, and a later scope reads back
 * through a new context what an earlier one saved. xUnit builds a new instance for each test, so
 * the constructor's MariaDb.Fresh and SetInitializer calls run before every test. The last test
 * puts a MockDbContext into a Suppress scope, so it reads fixed arrays without touching the
 * database.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Xunit;

namespace StrokeProtocol.Tests
{
    public class DatabaseTests
    {

        public DatabaseTests()
        {
            MariaDb.Fresh();
            Database.SetInitializer(new StrokeProtocolDbContextInitializer());
        }

        [Fact]
        public void FirstUseCreatesTheDatabaseAndASecondStartFindsIt()
        {
            // With the database dropped, the first Initialize(true) has to create it. The second
            // scope then runs the initializer against the database that now exists, and the test
            // passes only if that second run does not throw.
            MariaDb.DropDatabase();
            using (var scope = new UnitOfWorkScope())
            {
                ((DbContext)scope.DbContext).Database.Initialize(true);
                Assert.Equal(0, scope.DbContext.Registrations.Count());
            }
            // GROUP_CONCAT ordered by name gives one comma-joined string of the schema's tables,
            // leaving out EF's history table, so any added, missing or renamed table changes the
            // compared string.
            var tables = MariaDb.Scalar("SELECT CONVERT(GROUP_CONCAT(table_name ORDER BY table_name) USING utf8mb4) FROM information_schema.tables WHERE table_schema = 'strokeprotocol' AND table_name <> '__MigrationHistory'");
            Assert.Equal("contraindication,examination,labsandinvestigation,medicalhisotry,nihsscale,registration,strokeprotocol,thrombolysis", tables);
            using (var scope = new UnitOfWorkScope())
                ((DbContext)scope.DbContext).Database.Initialize(true);
        }

        [Fact]
        public void AddFindUpdateAndRemoveARow()
        {
            // Next(100000, 900000) gives a value from 100000 to 899999. The later scopes find the
            // row by DocumentID alone, so this value is what ties the three scopes together.
            int documentID = new Random().Next(100000, 900000);
            using (var scope = new UnitOfWorkScope())
            {
                var registration = scope.DbContext.Create<Registration>();
                registration.DocumentID = documentID;
                registration.LastSeenWell = new DateTime(2014, 12, 31, 8, 30, 0);
                scope.DbContext.Add(registration);
                scope.SaveChanges();
                Assert.True(registration.RegistrationID > 0);
            }
            using (var scope = new UnitOfWorkScope())
            {
                var registration = scope.DbContext.Registrations.Where(r => r.DocumentID == documentID).FirstOrDefault();
                Assert.Equal(new DateTime(2014, 12, 31, 8, 30, 0), registration.LastSeenWell);
                registration.Age = 71;
                registration.WokeWithSymptoms = true;
                scope.SaveChanges();
            }
            using (var scope = new UnitOfWorkScope())
            {
                // SingleOrDefault, unlike the FirstOrDefault before it, fails the test if the
                // DocumentID matches more than one row.
                var registration = scope.DbContext.Registrations.SingleOrDefault(r => r.DocumentID == documentID);
                Assert.Equal(71, registration.Age);
                Assert.True(registration.WokeWithSymptoms);
                scope.DbContext.Remove(registration);
                // Removing null must not throw. No Assert.Throws wraps this call, so an exception
                // here would fail the test before the delete is saved.
                scope.DbContext.Remove<Examination>(null);
                scope.SaveChanges();
                Assert.Null(scope.DbContext.Registrations.SingleOrDefault(r => r.DocumentID == documentID));
            }
        }

        [Fact]
        public void RemoveByIDDeletesTheRow()
        {
            int id;
            using (var scope = new UnitOfWorkScope())
            {
                var examination = new Examination { DocumentID = 7, BP = "120/80" };
                scope.DbContext.Add(examination);
                scope.SaveChanges();
                id = examination.ExaminationID;
            }
            using (var scope = new UnitOfWorkScope())
            {
                scope.DbContext.RemoveByID<Examination>(id);
                scope.SaveChanges();
                Assert.False(scope.DbContext.Examinations.Any(e => e.ExaminationID == id));
            }
        }

        [Fact]
        public void MockDbContextServesItsArraysThroughTheScope()
        {
            using (var scope = new UnitOfWorkScope(UnitOfWorkScope.UnitOfWorkScopeOption.Suppress))
            {
                scope.DbContext = new MockDbContext { TestRegistrations = new[] { new Registration { DocumentID = 3, Age = 50 } } };
                Assert.Equal(50, scope.DbContext.Registrations.Single(r => r.DocumentID == 3).Age);
                Assert.Throws<NotImplementedException>(() => scope.SaveChanges());
            }
        }
    }
}
