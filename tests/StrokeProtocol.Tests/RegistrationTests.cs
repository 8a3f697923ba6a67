/*
 * Drives the plug-in's registration form with Browser and WebPage. It checks the result in the
 * host's tables through browser.Host() and in the plug-in's own tables through UnitOfWorkScope.
 * NewPatientForm fills in a valid form, and NewProtocol submits it and finds the new document with
 * DocumentOf; SectionTests and RestartTests build on these helpers. The tests cover the validation
 * messages, the patient, referral and document that a submit creates, matching an existing
 * patient, filling the form from a patient or a referral, and test.aspx.
 */
using System;
using System.Linq;
using System.Net;
using Xunit;

namespace StrokeProtocol.Tests
{
    [Collection("Site")]
    public class RegistrationTests
    {
        private const string Form = "/Plugins/StrokeProtocol/default.aspx";
        private readonly Browser _Browser = new Browser();

        /// <summary>The registration of a new patient at site 1 (MM/dd/yyyy) or 2 (dd/MM/yyyy), filled in and valid.</summary>
        public static WebPage NewPatientForm(Browser browser, string visibleID, string lastName = null, int site = 1)
        {
            // Install.aspx is requested first on every call, so the form is opened only after an
            // install has answered OK.
            Assert.Equal(HttpStatusCode.OK, browser.Get("/Plugins/StrokeProtocol/Install.aspx").Status);
            // Site 1 opens the form under Root, and other sites open it under ?pidt=Site with
            // their id. A null lastName becomes "L" plus the visible ID, so visible ID P-12345678
            // gives the last name LP-12345678.
            return browser.Get(Form + (site == 1 ? "?pidt=Root" : "?pidt=Site&pid=" + site))
                .Set("lstSites", site.ToString()).Set("txtVisibleID", visibleID).Set("txtFirstName", "Ann").Set("txtLastName", lastName ?? "L" + visibleID)
                .Set("txtDateOfBirth", site == 1 ? "12/31/1950" : "31/12/1950").Check("rbFemale").Set("txtWeight", "70").Check("rbWeightKGS").Set("txtAge", "64");
        }

        /// <summary>A new protocol: the page that shows its sections in edit mode.</summary>
        public static WebPage NewProtocol(Browser browser, out int documentID, int site = 1)
        {
            var visibleID = "P-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var page = browser.Post(NewPatientForm(browser, visibleID, null, site), "btnSubmit");
            documentID = DocumentOf(browser, visibleID);
            return page;
        }

        public static int DocumentOf(Browser browser, string visibleID)
        {
            var host = browser.Host();
            var patient = host["Patients"].Single(p => p["VisibleID"] == visibleID);
            // Uses Last rather than Single because a patient may already have documents, and the
            // one just made is expected to be last in the host's list.
            return int.Parse(host["Documents"].Last(d => d["PatientID"] == patient["PatientID"])["DocumentID"]);
        }

        [Fact]
        public void NewPatientIsCheckedThenCreatedWithItsProtocol()
        {
            var visibleID = "NP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The first post leaves the first name empty, so the message must show and no patient
            // may appear. The refused page keeps the other fields, so restoring the name and
            // posting again creates the patient.
            var refused = _Browser.Post(NewPatientForm(_Browser, visibleID).Set("txtFirstName", ""), "btnSubmit");
            Assert.Contains("The first name is required.", refused.Html);
            Assert.DoesNotContain(_Browser.Host()["Patients"], p => p["VisibleID"] == visibleID);

            var created = _Browser.Post(refused.Set("txtFirstName", "Ann"), "btnSubmit");
            var host = _Browser.Host();
            var patient = host["Patients"].Single(p => p["VisibleID"] == visibleID);
            Assert.Equal("Ann", patient["FirstName"]);
            Assert.Equal("1950-12-31", patient["DateOfBirth"]);
            var referral = host["Referrals"].Single(r => r["PatientID"] == patient["PatientID"]);
            Assert.Equal("Neurology", referral["Specialty"]);
            Assert.Equal("4", referral["Urgency"]);
            Assert.Equal("StrokeProtocol", referral["Summary"]);
            var document = host["Documents"].Single(d => d["ReferralID"] == referral["ReferralID"]);
            Assert.Equal("81806969-34bf-428b-9dbb-f2ad6be634d6", document["Type"]);
            var documentID = int.Parse(document["DocumentID"]);
            using (var scope = new UnitOfWorkScope())
                Assert.Equal(64, scope.DbContext.Registrations.Single(r => r.DocumentID == documentID).Age);
            // A successful registration answers with the protocol in edit mode, showing the chief
            // complaint field and a submit button.
            Assert.Contains("txtChiefComplaint", created.Html);
            Assert.Contains("btnSubmit", created.Html);
        }

        [Fact]
        public void RegistrationChecksStopTheSubmit()
        {
            var visibleID = "RC-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Every check is tripped at once so that each message can be seen. The values are site
            // 0, punctuation or markup in the names and the ID, a day-first date at the
            // month-first site 1 (so 31 lands in the month place), a word as the weight and 0 as
            // the age.
            var refused = _Browser.Post(NewPatientForm(_Browser, visibleID)
                .Set("lstSites", "0").Set("txtFirstName", "Ann!").Set("txtLastName", "St<roke").Set("txtVisibleID", "ID%1")
                .Set("txtDateOfBirth", "31/12/1950").Set("txtWeight", "seventy").Set("txtAge", "0"), "btnSubmit");
            foreach (var message in new[] {
                "You must specify which site this patient is associated with.",
                "The First Name can only contain", "The Last Name can only contain", "The Patient ID can only contain",
                "A valid date is required.", "Weight should be an integer value", "Age should be an integer value." })
                Assert.Contains(message, refused.Html);

            // Site 2 reads dates day-first, so the month-first date fails there, the mirror of the
            // case above. With no gender chosen, both messages must show and no patient may be
            // saved.
            var noGender = _Browser.Get(Form + "?pidt=Site&pid=2");
            noGender = _Browser.Post(noGender.Set("txtVisibleID", visibleID).Set("txtFirstName", "Ann").Set("txtLastName", "Stroke")
                .Set("txtDateOfBirth", "12/31/1950"), "btnSubmit");
            Assert.Contains("Please choose a gender.", noGender.Html);
            Assert.Contains("A valid date is required.", noGender.Html);
            Assert.DoesNotContain(_Browser.Host()["Patients"], p => p["VisibleID"] == visibleID);
        }

        [Fact]
        public void MatchedPatientIsListedThenChosen()
        {
            var visibleID = "MP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _Browser.Post(NewPatientForm(_Browser, visibleID), "btnSubmit");
            var first = _Browser.Host()["Patients"].Single(p => p["VisibleID"] == visibleID);

            // The same visible ID with a different last name is not saved as a second patient.
            // Instead, the page lists the earlier patient's name and ID and a chooseMatchedPatient
            // call with its PatientID.
            var listed = _Browser.Post(NewPatientForm(_Browser, visibleID, "Other"), "btnSubmit");
            Assert.Contains("launchMatchedPatients()", listed.Html);
            Assert.Contains("Ann L" + visibleID + ", patient ID " + visibleID, listed.Html);
            Assert.Contains("chooseMatchedPatient(" + first["PatientID"] + ")", listed.Html);
            Assert.Single(_Browser.Host()["Patients"], p => p["VisibleID"] == visibleID);

            // Posting btnNewPatient with hidExistingPatientID set gives the first patient a second
            // document rather than creating a new patient.
            _Browser.Post(listed.Set("hidExistingPatientID", first["PatientID"]), "btnNewPatient");
            var documents = _Browser.Host()["Documents"].Where(d => d["PatientID"] == first["PatientID"]);
            Assert.Equal(2, documents.Count());
            Assert.Single(_Browser.Host()["Patients"], p => p["VisibleID"] == visibleID);
        }

        [Fact]
        public void ExistingPatientOrReferralFillsTheRegistration()
        {
            var visibleID = "EP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _Browser.Post(NewPatientForm(_Browser, visibleID, "Existing"), "btnSubmit");
            var host = _Browser.Host();
            var patient = host["Patients"].Single(p => p["VisibleID"] == visibleID);
            var referral = host["Referrals"].Single(r => r["PatientID"] == patient["PatientID"]);

            var fromPatient = _Browser.Get(Form + "?pidt=Patient&pid=" + patient["PatientID"]);
            // The registration fields are looked up by their RegistrationC_ names. Opened from the
            // patient, they must hold the last name and the month-first date of birth; opened from
            // the referral, they must hold that patient's visible ID.
            Assert.Equal("Existing", fromPatient.Fields[fromPatient.Name("RegistrationC_txtLastName")]);
            Assert.Equal("12/31/1950", fromPatient.Fields[fromPatient.Name("RegistrationC_txtDateOfBirth")]);
            var fromReferral = _Browser.Get(Form + "?pidt=Referral&pid=" + referral["ReferralID"]);
            Assert.Equal(visibleID, fromReferral.Fields[fromReferral.Name("RegistrationC_txtVisibleID")]);
        }

        [Fact]
        public void TestPageOpensAndPostsBack()
        {
            var page = _Browser.Get("/Plugins/StrokeProtocol/test.aspx");
            Assert.Equal(HttpStatusCode.OK, page.Status);
            // Each of the six section controls must render at least one element whose id starts
            // with its name followed by an underscore.
            Assert.All(new[] { "RegistrationC", "MedicalHistoryC", "ExaminationC", "LabsAndInvestigationsC", "ContraindicationsC", "NIHSSC" }, c => Assert.Contains("id=\"" + c + "_", page.Html));
            var posted = _Browser.Post(page.Set("txtFirstName", "Ann"), "Button1");
            Assert.Equal(HttpStatusCode.OK, posted.Status);
            Assert.Equal("Ann", posted.Fields[posted.Name("txtFirstName")]);
        }
    }
}
