/*
 * Fills every section of a new protocol on default.aspx, submits it, and checks what read mode,
 * the plug-in's tables and the host's documents and consultations show afterwards. FillSections
 * sets one valid value per group, and several of those values contain markup. That lets tests see
 * both how choices are rendered as text and that typed text comes back HTML-encoded. Open reads a
 * saved document by ?oid. The tests then cover the NIHSS date check, the consultation made by the
 * thrombolysis choice, edit and cancel, the popout page, and delete.axd.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace StrokeProtocol.Tests
{
    [Collection("Site")]
    public class SectionTests
    {
        private const string Form = "/Plugins/StrokeProtocol/default.aspx";
        private const string Popout = "/Plugins/StrokeProtocol/NIHSSPopout.aspx";
        private readonly Browser _Browser = new Browser();

        private static WebPage FillSections(WebPage page)
        {
            // Each value here is a known input for the read-mode checks; for example, chkAphasia
            // and chkDysarthria together become "Aphasia, Dysarthria". The date administered is
            // month-first, which passes at site 1, the site NewProtocol uses by default.
            return page.Check("rbOWYes").Check("rbLeft")
                .Set("txtChiefComplaint", "Sudden weakness").Check("chkAphasia").Check("chkDysarthria")
                .Set("txtVSBP", "150/90").Set("txtONF", "<none>").Check("rbCEAbnormal").Set("txtCEExplain", "Murmur")
                .Set("txtLAIGlucose", "7.2").Check("rbLAIECGAFib").Check("rbLAICTScanEarly").Set("txtLAICTScanAddInfo", "Left MCA")
                .Check("chkBloodPressure").Check("chkINR").Set("txtCTTOther", "None <known>").Set("txtOH", "Prior <TIA>")
                .Set("txtDateAdministered", "12/31/2014 08:30").Check("radConsciousness1").Check("radMotorArmLeftUn").Set("txtMotorArmLeft", "Above elbow")
                .Check("radDysarthriaUn").Set("txtDysarthria", "Tube")
                .Check("rbTreat").Set("ThrombolysisC_txtBody", "Start alteplase");
        }

        private WebPage Open(int documentID)
        {
            return _Browser.Get(Form + "?oid=" + documentID);
        }

        [Fact]
        public void OneSubmitSavesEverySectionAndReadModeShowsThem()
        {
            int documentID;
            // txtReferralID and both body fields get markup. The referral ID label must come back
            // encoded, while the bodies keep their HTML but lose the style block, as the
            // lblReferralBody and lblConsultation checks show.
            _Browser.Post(FillSections(RegistrationTests.NewProtocol(_Browser, out documentID)).Set("txtReferralID", "<R-17>")
                .Set("RegistrationC_txtBody", "<style>p { margin: 0 }</style><p>Referred from ED</p>")
                .Set("ThrombolysisC_txtBody", "<style>p { margin: 0 }</style><font face=\"times new roman,times,serif\" size=\"4\">Start alteplase</font>"), "btnSubmit");
            var read = Open(documentID);
            Assert.Equal("Female", read.Text("lblGender"));
            Assert.Contains("lblReferralID\">&lt;R-17&gt;<", read.Html);
            Assert.Equal("<p>Referred from ED</p>", read.Text("lblReferralBody"));
            Assert.Equal("Yes", read.Text("lblOnsetWitnessed"));
            Assert.Equal("Sudden weakness", read.Text("lblChiefComplaint"));
            Assert.Equal("Aphasia, Dysarthria", read.Text("lblCognition"));
            Assert.Equal("150/90", read.Text("lblVSBP"));
            Assert.Contains("&lt;none&gt;", read.Html);
            Assert.Equal("Abnormal", read.Text("lblCardiacExam"));
            Assert.Equal("7.2", read.Text("lblLAIGlucose"));
            Assert.Equal("Atrial fibrillation", read.Text("lblLAIECG"));
            Assert.Equal("Early ischemic changes", read.Text("lblLAICTScan"));
            Assert.Equal("Blood pressure above 185/110 despite treatment, INR above 1.7", read.Text("lblContraindications"));
            Assert.Contains("lblOtherContra\">None &lt;known&gt;<", read.Html);
            Assert.Contains("lblOH\">Prior &lt;TIA&gt;<", read.Html);
            Assert.Equal("12/31/2014 08:30", read.Text("lblDateAdministered"));
            Assert.Equal("1 = Not alert; but arousable by minor stimulation", read.Text("lblLevelOfCons"));
            // The NIHSS score 1 is carried as a data-NIHSScore attribute on the label. The pattern
            // accepts the attribute either before or after the id, so attribute order does not
            // matter.
            Assert.Matches("id=\"NIHSSC_lblLevelOfCons\"[^>]*data-NIHSScore=\"1\"|data-NIHSScore=\"1\"[^>]*id=\"NIHSSC_lblLevelOfCons\"", read.Html);
            Assert.Equal("Yes", read.Text("lblTreat"));
            Assert.Equal("<font face=\"times new roman,times,serif\" size=\"4\">Start alteplase</font>", read.Text("lblConsultation"));
        }

        [Fact]
        public void AmputationAndIntubationAppendTheirExplanation()
        {
            int documentID;
            _Browser.Post(FillSections(RegistrationTests.NewProtocol(_Browser, out documentID)).Set("txtMotorArmLeft", "Above <elbow>"), "btnSubmit");
            var read = Open(documentID);
            // Choosing UN shows that choice's fixed text, then ", explain: ", then the text typed
            // in its box.
            Assert.Equal("UN = Amputation or joint fusion, explain: Above <elbow>", read.Text("lblMotorArmLeft"));
            Assert.Equal("UN = Intubated or other physical barrier, explain: Tube", read.Text("lblDysarthria"));
        }

        [Fact]
        public void InvalidNihssDateStopsTheSubmit()
        {
            int documentID;
            // Only the date differs from FillSections: written day-first at site 1, it puts 31 in
            // the month place. The submit must stop, which means the message shows, a script
            // colors the NIHSS tab red, and no NIHSS row is saved for the document.
            var refused = _Browser.Post(FillSections(RegistrationTests.NewProtocol(_Browser, out documentID)).Set("txtDateAdministered", "31/12/2014 08:30"), "btnSubmit");
            Assert.Contains("A valid date is required.", refused.Html);
            Assert.Contains("$(\"[aria-controls='divNIHSSC']\").css('color', 'red');", refused.Html);
            using (var scope = new UnitOfWorkScope())
                Assert.False(scope.DbContext.NIHSScales.Any(n => n.DocumentID == documentID));
        }

        [Fact]
        public void TreatThenDoNotTreatKeepsOneConsultation()
        {
            int documentID;
            // Choosing Treat creates one consultation on the protocol's referral, in a document of
            // its own with the consultation type. Its body must start with the Treat heading, it
            // must be marked complete, and the read page must color the status green.
            _Browser.Post(FillSections(RegistrationTests.NewProtocol(_Browser, out documentID)), "btnSubmit");
            var host = _Browser.Host();
            var referralID = host["Documents"].Single(d => d["DocumentID"] == documentID.ToString())["ReferralID"];
            var consultation = host["Consultations"].Single(c => c["ReferralID"] == referralID);
            Assert.Equal("9fd8fd0c-44f8-4788-ac35-0d4eb673780c", host["Documents"].Single(d => d["DocumentID"] == consultation["DocumentID"])["Type"]);
            Assert.StartsWith("<p id='Treatment'>Treat:</p>Start alteplase", consultation["Body"]);
            Assert.Equal("true", consultation["Complete"].ToLowerInvariant());
            Assert.Contains("$('.lblThrombolysisStatus').text('Treat');$('.tdThrombolysisStatus').css('background-color', 'green');", Open(documentID).Html);

            var edit = _Browser.Post(Open(documentID), "btnEdit");
            // Switching to Do Not Treat must update that same consultation, found again by its ID,
            // and the thrombolysis row must still point to it, so no second consultation is added.
            _Browser.Post(edit.Check("rbDontTreat").Set("ThrombolysisC_txtBody", "Bleeding risk"), "btnSubmit");
            var updated = _Browser.Host()["Consultations"].Single(c => c["ConsultationID"] == consultation["ConsultationID"]);
            Assert.StartsWith("<p id='Treatment'>Do Not Treat:</p>Bleeding risk", updated["Body"]);
            using (var scope = new UnitOfWorkScope())
            {
                var thrombolysis = scope.DbContext.Thrombolyses.Single(t => t.DocumentID == documentID);
                Assert.Equal(1, thrombolysis.Treatment);
                Assert.Equal(consultation["ConsultationID"], thrombolysis.ConsultationID.ToString());
            }
            Assert.Contains("$('.lblThrombolysisStatus').text('Do Not Treat');$('.tdThrombolysisStatus').css('background-color', 'red');", Open(documentID).Html);
        }

        [Fact]
        public void OpenEditSubmitAndCancel()
        {
            int documentID;
            _Browser.Post(FillSections(RegistrationTests.NewProtocol(_Browser, out documentID)).Set("txtLastSeenWell", "12/31/2014 07:00"), "btnSubmit");
            var read = Open(documentID);
            Assert.Contains("id=\"btnEdit\"", read.Html);
            Assert.DoesNotContain("id=\"btnSubmit\"", read.Html);
            Assert.Contains("id=\"btnSendNotification\"", read.Html);
            // The clocks' times, for the browser's Date(): the site runs with a day-first culture (SiteFixture).
            Assert.Equal("12/31/2014 7:00:00 AM", read.Fields["SeenWellTime"]);
            // serverCurTime must parse under en-US and fall within five minutes on either side of
            // DateTime.UtcNow.
            Assert.InRange(DateTime.Parse(read.Fields["serverCurTime"], new CultureInfo("en-US")), DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow.AddMinutes(5));
            // Opening a document in read mode must write an Open audit entry for that document.
            Assert.Contains(_Browser.Host()["AuditEntries"], a => a["Action"] == "Open" && a["ObjectID"] == documentID.ToString());

            var edit = _Browser.Post(read, "btnEdit");
            Assert.Contains("id=\"btnSubmit\"", edit.Html);
            var saved = _Browser.Post(edit.Set("txtChiefComplaint", "Changed"), "btnSubmit");
            Assert.Equal("Changed", saved.Text("lblChiefComplaint"));
            // Times saved as typed are shown back month-first with a 24-hour HH:mm clock, here
            // 07:00 and 08:30.
            Assert.Equal("12/31/2014 07:00 / 12/31/2014 08:30", saved.Text("lblLastSeenWell") + " / " + saved.Text("lblDateAdministered"));
            using (var scope = new UnitOfWorkScope())
                Assert.Equal("Changed", scope.DbContext.MedicalHisotries.Single(m => m.DocumentID == documentID).ChiefComplaint);

            // Cancel from edit mode returns to read mode. On a new form opened under Root, Cancel
            // instead emits soform.formClose(0).
            var cancelled = _Browser.Post(_Browser.Post(saved, "btnEdit"), "btnCancel");
            Assert.Contains("id=\"btnEdit\"", cancelled.Html);
            Assert.DoesNotContain("id=\"btnSubmit\"", cancelled.Html);
            Assert.Contains("soform.formClose(0);", _Browser.Post(_Browser.Get(Form + "?pidt=Root"), "btnCancel").Html);
        }

        [Fact]
        public void PopoutEditsTheNihssInTheSitesDateFormat()
        {
            int documentID;
            // Site 2 takes day-first dates, so the text that the main form refuses at site 1 is
            // accepted here, and radBestGaze2 sets BestGazeForced.
            RegistrationTests.NewProtocol(_Browser, out documentID, 2);
            var popout = _Browser.Get(Popout + "?oid=" + documentID);
            var closed = _Browser.Post(popout.Set("txtDateAdministered", "31/12/2014 08:30").Check("radBestGaze2"), "btnSubmitNIHSSPopout");
            // A successful popout submit answers with a script that closes the popout through its
            // opener.
            Assert.Contains("window.opener.Popout.close();", closed.Html);
            using (var scope = new UnitOfWorkScope())
            {
                var nihss = scope.DbContext.NIHSScales.Single(n => n.DocumentID == documentID);
                Assert.True(nihss.BestGazeForced);
                Assert.Equal(new System.DateTime(2014, 12, 31, 8, 30, 0), nihss.TimeTaken);
            }
        }

        [Fact]
        public void DeleteRemovesTheSectionsTheDocumentAndTheConsultation()
        {
            int documentID;
            _Browser.Post(FillSections(RegistrationTests.NewProtocol(_Browser, out documentID)), "btnSubmit");
            // delete.axd answers "true" when it removes the document. A second call for the same
            // id answers "false".
            Assert.Equal("true", _Browser.Get("/delete.axd?id=" + documentID).Html);
            using (var scope = new UnitOfWorkScope())
            {
                var db = scope.DbContext;
                // No section table of the plug-in may keep a row for the document, and the host
                // must lose both the document and the consultation that carried its id.
                Assert.False(db.Registrations.Any(r => r.DocumentID == documentID) || db.MedicalHisotries.Any(r => r.DocumentID == documentID)
                    || db.Examinations.Any(r => r.DocumentID == documentID) || db.LabsAndInvestigations.Any(r => r.DocumentID == documentID)
                    || db.Contraindications.Any(r => r.DocumentID == documentID) || db.NIHSScales.Any(r => r.DocumentID == documentID)
                    || db.Thrombolyses.Any(r => r.DocumentID == documentID));
            }
            var host = _Browser.Host();
            Assert.DoesNotContain(host["Documents"], d => d["DocumentID"] == documentID.ToString());
            Assert.DoesNotContain(host["Consultations"], c => c["DocumentID"] == documentID.ToString());
            Assert.Equal("false", _Browser.Get("/delete.axd?id=" + documentID).Html);
        }
    }
}
