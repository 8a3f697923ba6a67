/*
 * Checks that the site keeps its data across SiteFixture.Restart. A protocol saved before the
 * restart must open afterwards with its patient's last name and chief complaint. A protocol made
 * after the restart must start empty, save, and read back.
 */
using System.Linq;
using System.Net;
using Xunit;

namespace StrokeProtocol.Tests
{
    [Collection("Site")]
    public class RestartTests
    {
        private const string Form = "/Plugins/StrokeProtocol/default.aspx";
        private readonly SiteFixture _Site;

        public RestartTests(SiteFixture site)
        {
            _Site = site;
        }

        [Fact]
        public void TheHostStoreOutlivesARestart()
        {
            var browser = new Browser();
            int alpha;
            var alphaForm = RegistrationTests.NewProtocol(browser, out alpha);
            var host = browser.Host();
            var alphaPatient = host["Documents"].Single(d => d["DocumentID"] == alpha.ToString())["PatientID"];
            var alphaName = host["Patients"].Single(p => p["PatientID"] == alphaPatient)["LastName"];
            browser.Post(alphaForm.Set("txtChiefComplaint", "complaint of Alpha"), "btnSubmit");

            _Site.Restart();
            browser = new Browser();
            // A new Browser opens the saved protocol by ?oid alone, so nothing from the earlier
            // browser is needed to read it.
            var opened = browser.Get(Form + "?oid=" + alpha);
            Assert.Equal(alphaName, opened.Text("lblLastName"));
            Assert.Equal("complaint of Alpha", opened.Text("lblChiefComplaint"));

            int beta;
            var betaForm = RegistrationTests.NewProtocol(browser, out beta);
            // After the restart, the PAssembly registered before must still be the only one, and
            // the new document must get a higher id than the old one.
            Assert.Single(browser.Host()["PAssemblys"]);
            Assert.True(beta > alpha);
            Assert.Equal("", betaForm.Fields[betaForm.Name("txtChiefComplaint")]);
            Assert.Equal(HttpStatusCode.OK, browser.Post(betaForm.Set("txtChiefComplaint", "complaint of Beta"), "btnSubmit").Status);
            Assert.Equal("complaint of Beta", browser.Get(Form + "?oid=" + beta).Text("lblChiefComplaint"));
        }
    }
}
