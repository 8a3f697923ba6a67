/*
 * Runs the stroke-protocol form page, which hosts seven section user controls in two panels:
 * pnlNewPat holds only a registration control, and pnlHasPat holds registration plus six further
 * sections. Each load adds scripts, sets the database initializer, calls the base ProcessRequest
 * and then writes a client-side ticking clock script. OpenObject and CreateObject are base-page
 * overrides that fill the page for an existing document or a new one. Both then set panel
 * visibility before loadAll, because loadAll picks its controls by that visibility. Edit state
 * flows through InEditMode and updateControls, which switch button visibility and raise
 * EditModeChanged. delete removes section rows in one unit of work, then the document, its
 * comments and any linked consultation in a second.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Entity;
using System.Globalization;
using SecondOpinion;
using MediaFuture.Web.FormInput;

namespace StrokeProtocol
{
    public partial class _default : SOFormBasePage
    {
        /// <summary>
        /// Created in Page_Load and used by Page_LoadComplete and addFormInputError, so neither may
        /// run before Page_Load has set it.
        /// </summary>
        private FormInputManager _FormInputManager;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Appending Version gives a new URL whenever Version changes, so a browser does not
            // reuse a cached copy of an older script.
            ScriptManager1.Scripts.Add(new ScriptReference(ResolveUrl("~/scripts/common.js?v=" + Version)));
            ScriptManager1.Scripts.Add(new ScriptReference(ResolveUrl("~/scripts/soform.js?v=" + Version)));

            _FormInputManager = FormInputManager.InitInstance(this);

            // Runs before initializeTime, which opens a unit of work and queries Registrations.
            setDBInitializer();

            ProcessRequest();
            // Reads DocumentID, so it runs after request processing; when DocumentID is 0 only the
            // clock part of the script is emitted.
            initializeTime();
           
        }
        /// <summary>
        /// Returns the format stored by OpenObject or CreateObject, or whatever the hidden field
        /// still holds when neither set it.
        /// </summary>
        public string getDateFormat()
        {
            return hfDateFormat.Value;
        }
        #region Event Declarations
        #region EditModeChanged
        /// <summary>
        /// Raised at the end of updateControls, with a fresh object as sender, after every change
        /// of edit state.
        /// </summary>
        public event EventHandler EditModeChanged;
        #endregion
        #endregion
        #region change_hidReferralID
        /// <summary>
        /// Public setters let hosted controls overwrite the IDs kept in the posted form; the
        /// patient and document variants below work the same way.
        /// </summary>
        public void change_hidReferralID(string newValue)
        {
            hidReferralID.Value = newValue;

        }
        #endregion
        #region change_hidPatientID
        public void change_hidPatientID(string newValue)
        {
            hidPatientID.Value = newValue;

        }

        #endregion
        #region change_hidDocumentID
        public void change_hidDocumentID(string newValue)
        {
            hidDocumentID.Value = newValue;

        }

        #endregion
        #region delete
        /// <summary>
        /// Deletes in two stages. Each section lookup uses SingleOrDefault, so a document with two
        /// rows in one section throws InvalidOperationException before anything is saved. Returns
        /// true only when the main document row existed and was removed. A false result can still
        /// follow removed section rows or a removed consultation.
        /// </summary>
        public bool delete(int id) 
        {
            {
                int iconsultationID = 0;

                
                using (var unitOfWork = new UnitOfWorkScope())
                {
                    unitOfWork.DbContext.Remove(unitOfWork.DbContext.Contraindications.SingleOrDefault(a => a.DocumentID == id));
                    unitOfWork.DbContext.Remove(unitOfWork.DbContext.Examinations.SingleOrDefault(a => a.DocumentID == id));
                    unitOfWork.DbContext.Remove(unitOfWork.DbContext.LabsAndInvestigations.SingleOrDefault(a => a.DocumentID == id));
                    unitOfWork.DbContext.Remove(unitOfWork.DbContext.MedicalHisotries.SingleOrDefault(a => a.DocumentID == id));
                    unitOfWork.DbContext.Remove(unitOfWork.DbContext.NIHSScales.SingleOrDefault(a => a.DocumentID == id));
                    unitOfWork.DbContext.Remove(unitOfWork.DbContext.Registrations.SingleOrDefault(a => a.DocumentID == id));
                    var thromb = unitOfWork.DbContext.Thrombolyses.SingleOrDefault(a => a.DocumentID == id);

                    if(thromb!=null)
                    {
                        // The consultation ID is read before the thrombolysis row goes, because it
                        // is the only link to the consultation removed in the second stage;
                        // without a thrombolysis row it stays 0.
                        iconsultationID=thromb.ConsultationID;
                    }

                    unitOfWork.DbContext.Remove(unitOfWork.DbContext.Thrombolyses.SingleOrDefault(a => a.DocumentID == id));
                    // All section removals are committed together, before the second unit of work
                    // starts.
                    unitOfWork.SaveChanges();
                }
                using (var unitOfWork = new SecondOpinion.UnitOfWorkScope())
                {
                    var document = unitOfWork.DbContext.Documents.Where(d => d.DocumentID == id).FirstOrDefault();
                    var consultation = unitOfWork.DbContext.Consultations.Where(c => c.ConsultationID == iconsultationID).FirstOrDefault();
                    
                    // The consultation and its own document are removed and saved before the main
                    // document is handled.
                    if (consultation != null) 
                    {
                        unitOfWork.DbContext.Remove(consultation.Document);
                        unitOfWork.DbContext.Remove(consultation);
                        unitOfWork.SaveChanges();
                    }
                    
                   
                    if (document != null)
                    {
                        // ToList takes a snapshot, so removing comments inside the loop does not
                        // alter the sequence being enumerated.
                        var lComments = document.Comments.ToList();

                        foreach (var comment in lComments)
                        {
                            unitOfWork.DbContext.Remove(comment);
                        }
                        
                        unitOfWork.DbContext.Remove(document);
                        unitOfWork.SaveChanges();
                        return true;
                    }
                    
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Runs after every control has loaded, so all form input controls exist when the manager
        /// registers them; the base handler runs last.
        /// </summary>
        protected override void Page_LoadComplete(object sender, EventArgs e)
        {
            _FormInputManager.AddAndRegisterFormInputControls();
            
            base.Page_LoadComplete(sender, e);

        }
        public void addFormInputError(FormInputField fld, string message)
        {
            _FormInputManager.AddFormInputError(fld, message);
        }
        /// <summary>
        /// Exposes the protected CreateDocument to hosted controls and uses the caller's unit of
        /// work, so the new document is created within that caller's scope.
        /// </summary>
        public Document CreateDoc(SecondOpinion.UnitOfWorkScope unitOfWork, string documentTypeGUID, string tags, string parentIDType = null)
        {
            return CreateDocument(unitOfWork, documentTypeGUID, tags, parentIDType);
        }
        /// <summary>
        /// Writes the server's UTC time in en-US format to a hidden field. The emitted script
        /// parses that value with new Date and adds one second per interval tick, redrawing
        /// .lblCurTime. The script is built in pieces: the setInterval callback opened here is
        /// closed later, and any statements appended in between run on every tick.
        /// </summary>
        private void initializeTime() 
        {
            serverCurTime.Value = DateTime.UtcNow.ToString(new CultureInfo("en-US"));
            var bldr = new System.Text.StringBuilder();
            //function to calc ab time
            bldr.Append("$(window).load(function () { var sCurUTCTime = new Date($('#serverCurTime').val()); sCurUTCTime.setSeconds(sCurUTCTime.getSeconds() + 1); setInterval(function () { sCurUTCTime.setSeconds(sCurUTCTime.getSeconds() + 1); $('.lblCurTime').text(UtcToLocalTime(sCurUTCTime, Format.TimeAll)); ");

            if (DocumentID > 0)
            {
                
                using (var unitOfWork = new UnitOfWorkScope())
                {

                    var newReg = unitOfWork.DbContext.Registrations.Where(r => r.DocumentID == DocumentID).FirstOrDefault();

                    if (newReg != null)
                    {
                        // A default DateTime marks an unset time. Such values become empty hidden
                        // fields rather than the earliest possible date.
                        DateTime resetTime = new DateTime();
                        SeenWellTime.Value = (newReg.LastSeenWell == resetTime) ? "" : newReg.LastSeenWell.ToString(new CultureInfo("en-US"));
                        ArrivalAtED.Value = (newReg.ArrivalAtED == resetTime) ? "" : newReg.ArrivalAtED.ToString(new CultureInfo("en-US"));

                        // The elapsed-time labels are scripted only when a registration row
                        // exists. They read SeenWellTime and ArrivalAtED on each tick, so
                        // refreshed field values take effect without new script.
                        bldr.Append("$('.lblSinceSeenWell').text(getTimeDifference(new Date($('#SeenWellTime').val()), sCurUTCTime)); $('.lblSinceEDArrival').text(getTimeDifference(new Date($('#ArrivalAtED').val()), sCurUTCTime));");
                    }
                   
                }
            }
            bldr.Append("}, 1000); });");
            // The page type and the key "timer" identify this block, and a second registration
            // with the same pair in one request is not added again.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "timer", bldr.ToString(), true);
        }
        
        /// <summary>
        /// Database.SetInitializer registers the initializer for its context type across the whole
        /// process, so calling it on each load replaces it with an equivalent instance.
        /// </summary>
        public void setDBInitializer()
        {

            using (var unitOfWork = new UnitOfWorkScope())
            {
                Database.SetInitializer(new StrokeProtocolDbContextInitializer());
            }
        }
        

        /// <summary>
        /// Callers must set pnlNewPat visibility first. A new patient gets only the short
        /// registration control; otherwise all seven sections reload.
        /// </summary>
        private void loadAll()
        {
            if (pnlNewPat.Visible)
            {
                RegistrationCNewPat.load();
            }
            else
            {
                RegistrationC.load();
                MedicalHistoryC.load();
                ExaminationC.load();
                LabsAndInvestigationsC.load();
                ContraindicationsC.load();
                NIHSSC.load();
                ThrombolysisC.load();
            }
            
        }

        #region OpenObject
        /// <summary>
        /// A missing document ends the request with HTTP 404. Patient and Referral are taken from
        /// the document, and the page IDs are mirrored into hidden fields. An audit entry then
        /// records the open with user, site, patient, referral and document identifiers. The page
        /// always opens in view mode with the full panel.
        /// </summary>
        protected override void OpenObject(int objectID)
        {
            using (var UnitOfWork = new SecondOpinion.UnitOfWorkScope())
            {
                Document = UnitOfWork.DbContext.Documents.Where(d => d.DocumentID == objectID).FirstOrDefault();
                if (Document == null) throw new HttpException(404, "Document " + objectID + " was not found.");
                
                Patient = Document.Patient;
                Referral = Document.Referral;
                
                hidReferralID.Value = ReferralID.ToString();
                hidPatientID.Value = PatientID.ToString();
                hidDocumentID.Value = DocumentID.ToString();
                // Only a null site format falls back to "MM/dd/yyyy"; an empty string is stored
                // unchanged.
                hfDateFormat.Value = (Referral.Patient.Site.DateFormat == null)? "MM/dd/yyyy" : Referral.Patient.Site.DateFormat ;
               
                Bus.AuditEntry(new AuditParams
                {
                    Action = "Open",
                    Source = "RESTApi",
                    CUID = CurrentUserID,
                    CUUsername = CurrentUser.UserName,
                    SiteID = Document.Patient.Site.SiteID,
                    SiteName = Document.Patient.Site.Name,
                    PatientID = Patient.PatientID,
                    PatientVisibleID = Patient.VisibleID,
                    ReferralID = Referral.ReferralID,
                    ReferralVisibleID = Referral.SecondaryID,
                    ObjectType = "Plugin",
                    ObjectID = Document.DocumentID,
                    ObjectAddtnl = "StrokeProtocol"
                });
            }


            InEditMode = false;
            updateControls();
            pnlNewPat.Visible = false;
            pnlHasPat.Visible = true;
            loadAll();
            
        }
        #endregion
        #region CreateObject
        /// <summary>
        /// Starts a new document in edit mode. The parent type decides what is loaded. A site
        /// parent yields only its date format. A patient parent sets Patient. A referral parent
        /// sets Referral and Patient and fills the hidden IDs. A consultation parent loads nothing.
        /// </summary>
        protected override void CreateObject(IDType parentIDType, int parentID)
        {
            InEditMode = true;
            updateControls();

            using (var unitOfWork = new SecondOpinion.UnitOfWorkScope())
            {
                var sdateFormat = "";
                switch (parentIDType)
                {
                    
                    case IDType.Site:
                        sdateFormat = unitOfWork.DbContext.Sites.Where(s => s.SiteID == parentID).Select(s => s.DateFormat).FirstOrDefault();
                        break;
                    case IDType.Patient:
                        Patient = unitOfWork.DbContext.Patients.Where(p => p.PatientID == parentID).FirstOrDefault();
                        sdateFormat = Patient.Site.DateFormat;
                        break;
                    case IDType.Referral:
                        Referral = unitOfWork.DbContext.Referrals.Where(r => r.ReferralID == parentID).FirstOrDefault();
                        Patient = Referral.Patient;
                        sdateFormat = Patient.Site.DateFormat;
                        hidReferralID.Value = ReferralID.ToString();
                        hidPatientID.Value = PatientID.ToString();
                        break;
                    case IDType.Consultation:
                        break;
                }
                // An empty or missing format leaves hfDateFormat with its previous value instead
                // of clearing it.
                if (!string.IsNullOrEmpty(sdateFormat))
                {
                    hfDateFormat.Value = sdateFormat;
                }
            }
            // When no patient is known, for example under a site parent, only the short
            // new-patient registration is shown.
            if (Patient == null)
            {
                pnlNewPat.Visible = true;
                pnlHasPat.Visible = false;
            }
            else
            {
                pnlNewPat.Visible = false;
                pnlHasPat.Visible = true;
            }

           
            loadAll();
        }
        #endregion
        #region btnCancel_Click
        /// <summary>
        /// A saved document simply returns to view mode without reloading the sections. An unsaved
        /// one (DocumentID 0) closes the form instead.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            if (DocumentID > 0)
            {
                InEditMode = false;
                updateControls();
            }
            else
            {
                RaiseFormCloseForDocument();
            }
        }
        #endregion
        #region btnEdit_Click
        /// <summary>
        /// Sections reload from storage before the controls switch, so editing starts from saved
        /// values rather than earlier unsaved input.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            InEditMode = true;
            loadAll();
            updateControls();
        }
        #endregion
        #region btnSubmit_Click
        /// <summary>
        /// bretVal turns true on any failed section. If the full registration fails, the other
        /// sections are not submitted. Otherwise all six are submitted regardless of failures, so
        /// every failing tab is marked. For example, if Examination and NIHSS fail, the script
        /// colours only those two tabs red and the method returns with panels and mode unchanged. A
        /// failed new-patient registration marks no tab.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            var bldr = new System.Text.StringBuilder();
            bldr.Append("$(window).load(function() {");
            bool bretVal = false; 
            if (pnlHasPat.Visible)
            {
                if (!RegistrationC.submit(false))
                {
                    bldr.Append("$(\"[aria-controls='divRegistrationC']\").css('color', 'red');");
                    bretVal = true;
                }
               
                if (!bretVal)
                {
                    if (!MedicalHistoryC.submit())
                    {
                        bldr.Append("$(\"[aria-controls='divMedicalHistoryC']\").css('color', 'red');");
                        bretVal = true;
                    }
                    if (!ExaminationC.submit())
                    {
                        bldr.Append("$(\"[aria-controls='divExaminationC']\").css('color', 'red');");
                        bretVal = true;
                    }
                    if (!LabsAndInvestigationsC.submit())
                    {
                        bldr.Append("$(\"[aria-controls='divLabsAndInvestigationsC']\").css('color', 'red');");
                        bretVal = true;
                    }
                    if (!ContraindicationsC.submit())
                    {
                        bldr.Append("$(\"[aria-controls='divContraindicationsC']\").css('color', 'red');");
                        bretVal = true;
                    }
                    if (!NIHSSC.submit())
                    {
                        bldr.Append("$(\"[aria-controls='divNIHSSC']\").css('color', 'red');");
                        bretVal = true;
                    }
                    if (!ThrombolysisC.submit())
                    {
                        bldr.Append("$(\"[aria-controls='divThrombolysisC']\").css('color', 'red');");
                        bretVal = true;
                    }
                }
            }
            else
            {
                if (!RegistrationCNewPat.submit(true))
                {
                    bretVal = true;
                }
            }
            bldr.Append("});");
            // Runs again after the section submits, so the hidden time fields are refilled from
            // the registration row as it now stands.
            initializeTime();
            
            if (bretVal) 
            {
                // Registered through ScriptManager, so the script is emitted on partial-page
                // postbacks as well as full ones.
                ScriptManager.RegisterStartupScript(this, GetType(), "Errors", bldr.ToString(), true);
                return; 
            }
            // After a successful new-patient registration the full form opens, still in edit mode,
            // so the remaining sections can be filled in. A saved full form returns to view mode.
            // The panel switch comes before loadAll, so all sections load.
            if (pnlNewPat.Visible)
            {
                pnlHasPat.Visible = true;
                pnlNewPat.Visible = false;
                InEditMode = true;
            }
            else
            {
                InEditMode = false;
            }
            loadAll();
            RaiseFormChangedForDocument();
            updateControls();
        }
        #endregion
        #region submitFromExistingPatient
        /// <summary>
        /// An ID of 0 or less leaves Patient as it was. The submit result is not checked. The page
        /// then moves to the full form in edit mode, as after a successful new-patient submit.
        /// </summary>
        public void submitFromExistingPatient(int existingPatID)
        {
            {
                if (existingPatID > 0)
                {
                    using (var unitOfWork = new SecondOpinion.UnitOfWorkScope())
                    {
                        Patient = unitOfWork.DbContext.Patients.Where(p => p.PatientID == existingPatID).FirstOrDefault();
                    }
                }
                RegistrationCNewPat.submit(false);
                pnlHasPat.Visible = true;
                pnlNewPat.Visible = false;
                InEditMode = true;
                loadAll();
                RaiseFormChangedForDocument();
                updateControls(); 
            }
        }
        #endregion
        #region updateControls
        /// <summary>
        /// Edit mode shows Cancel and Submit and hides Edit and Send notification. View mode shows
        /// Edit and offers Send notification only for a saved document. hidIsEditing carries the
        /// state to client script as "True" or "False".
        /// </summary>
        private void updateControls()
        {
            if (InEditMode)
            {
                hidIsEditing.Value = "True";
                btnCancel.Visible = true;
                btnEdit.Visible = false;
                btnSubmit.Visible = true;
                btnSendNotification.Visible = false;

            }
            else
            {
                if (DocumentID > 0) 
                {
                    btnSendNotification.Visible = true;
                }
                else
                {
                    btnSendNotification.Visible = false;
                }
                hidIsEditing.Value = "False";
                btnCancel.Visible = false;
                btnEdit.Visible = true;
                btnSubmit.Visible = false;

            }
            UpdateControlsForEditing(Controls);

            if (EditModeChanged != null)
            {
                EditModeChanged(new Object(), new EventArgs());
            }
        }
        #endregion
        public void UpdateControlsForEditing(ControlCollection controls)
        {

        }
        /// <summary>
        /// Runs the same path as the Submit button with placeholder arguments, so a hosted control
        /// can trigger validation and saving of every section.
        /// </summary>
        public void submitFromControl()
        {
            btnSubmit_Click(new object(), new EventArgs());
        }
    }
}
