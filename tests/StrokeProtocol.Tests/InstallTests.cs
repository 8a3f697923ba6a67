/*
 * Checks that installing the plug-in registers it in the host without duplicates, in two ways. The
 * first test requests Install.aspx twice and reads the result back with browser.Host(). The second
 * calls Install.installPlugin directly after a PAssembly for the DLL was already saved, and reads
 * the result back through HostStore.
 */
using System.Linq;
using System.Net;
using SecondOpinion;
using Xunit;

namespace StrokeProtocol.Tests
{
    [Collection("Site")]
    public class InstallTests
    {
        [Fact]
        public void InstallRegistersThePluginOnce()
        {
            var browser = new Browser();
            // The second pass must find the same single PAssembly, exactly four document types and
            // one Neurology specialty, so a repeated install adds nothing.
            for (int call = 0; call < 2; call++)
            {
                Assert.Equal(HttpStatusCode.OK, browser.Get("/Plugins/StrokeProtocol/Install.aspx").Status);
                var host = browser.Host();
                var plugin = host["PAssemblys"].Single();
                Assert.Equal(new[] { "StrokeProtocol.dll", "StrokeProtocol", "fpStrokeProtocolDbContext", "_default", "1" },
                    new[] { plugin["DLL"], plugin["Namespece"], plugin["DbContextClass"], plugin["FormClass"], plugin["Relationships"] });
                var types = host["DocumentTypes"].Where(t => t["GUID"] == "81806969-34bf-428b-9dbb-f2ad6be634d6");
                Assert.Equal(new[] { "Root", "Site", "Patient", "Referral" }, types.Select(t => t["ParentIDType"]));
                Assert.All(types, t => Assert.Equal("StrokeProtocol", t["PAssembly"]));
                Assert.Single(host["Specialties"], s => s["Name"] == "Neurology");
            }
        }

        [Fact]
        public void DocumentTypesGetTheAssemblyThatIsAlreadyRegistered()
        {
            using (var uow = new SecondOpinion.UnitOfWorkScope())
            {
                uow.DbContext.Add(new PAssembly { DLL = "StrokeProtocol.dll", Namespece = "StrokeProtocol" });
                uow.SaveChanges();
            }
            new Install().installPlugin();
            var types = HostStore.All<DocumentType>().Where(t => t.GUID == "81806969-34bf-428b-9dbb-f2ad6be634d6");
            Assert.Equal(4, types.Count());
            // Assert.Same requires every type to hold the very PAssembly object the store has, and
            // Single requires that no second PAssembly was made.
            Assert.All(types, t => Assert.Same(HostStore.All<PAssembly>().Single(), t.PAssembly));
        }
    }
}
