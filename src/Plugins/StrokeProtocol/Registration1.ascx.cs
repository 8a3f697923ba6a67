/*
 * Registration form control for a stroke protocol: it fills an edit panel and a read-only panel
 * from the patient, referral and registration record held on the hosting page, validates typed
 * input, and saves it back. The host calls load() once the controls exist; it binds the site list,
 * copies stored values into textboxes and labels, then syncs panel visibility with edit mode.
 * submit() validates, may stop to show possible duplicate patients, then saves patient, referral
 * and document in one unit of work and the registration record in a second. Patient, Referral and
 * Document are shared with FormBasePage, so values assigned here are what later calls and the page
 * see.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.Entity;
using SecondOpinion;
using MediaFuture.Web;
using MediaFuture.Web.FormInput;
using SecondOpinion.SOOEMRAPI;
using System.Globalization;
using Ganss.Xss;

namespace StrokeProtocol
{
    public partial class Registration1 : SecondOpinion.SOBaseUserControl
    {
        #region private properties

        /// <summary>
        /// Cache for Version; filled on first read.
        /// </summary>
        private string _Version;
        public string Version
        {
            get
            {
                // Read from the executing assembly once, then reused by later reads on this
                // control instance.
                if (_Version == null)
                    _Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                return _Version;
            }
        }

        /// <summary>
        /// Edit mode, patient, referral and document live on FormBasePage; these wrappers read and
        /// write that shared state, so an assignment here changes what the page holds.
        /// </summary>
        private bool InEditMode
        {
            get { return FormBasePage.InEditMode; }
        }
        private Patient Patient
        {
            get { return FormBasePage.Patient; }
            set { FormBasePage.Patient = value; }
        }
        private Referral Referral
        {
            get { return FormBasePage.Referral; }
            set { FormBasePage.Referral = value; }
        }
        private Document Document
        {
            get { return FormBasePage.Document; }
            set { FormBasePage.Document = value; }
        }
        private User CurrentUser
        {
            get { return ((SOBasePage)FormBasePage).CurrentUser; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Handlers are not kept across postbacks, so the subscription is made again on every load;
        /// it only happens when the host page is a _default.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page is _default)
                ((_default)this.Page).EditModeChanged += new EventHandler(EditModeChanged);
        }
        protected void EditModeChanged(object sender, EventArgs e)
        {
            //Make the edit panel visible (True) if InEditMode, else show the read only panel (False)
            changeViewPanels();
        }

        /// <summary>
        /// The two panels are always opposite, so exactly one is visible.
        /// </summary>
        private void changeViewPanels()
        {
            pnlEdit.Visible = InEditMode;
            pnlRead.Visible = !InEditMode;
        }

        /// <summary>
        /// Records one audit entry for the submit: "Create" when isNew is true, otherwise "Update".
        /// It reads Document, Patient and Referral, so it must run after submit() has assigned all
        /// three.
        /// </summary>
        private void LogSubmit(bool isNew)
        {
            string action = "";
            if (isNew)
            {
                action = "Create";
            }
            else
            {
                action = "Update";
            }

            //Log the submit
            Bus.AuditEntry(new AuditParams()
            {
                Action = action,
                Source = "RESTApi",
                CUID = this.CurrentUserID,
                CUUsername = this.CurrentUser.UserName,
                SiteID = this.Document.Patient.Site.SiteID,
                SiteName = this.Document.Patient.Site.Name,
                PatientID = this.Patient.PatientID,
                PatientVisibleID = this.Patient.VisibleID,
                ReferralID = this.Referral.ReferralID,
                ReferralVisibleID = this.Referral.SecondaryID,
                ObjectType = "Plugin",
                ObjectID = this.Document.DocumentID,
                ObjectAddtnl = "StrokeProtocol"
            });
        }
        /// <summary>
        /// Binds lstSites to the user's available sites, then preselects a site either from the
        /// existing patient or from the pidt/pid request parameters.
        /// </summary>
        private void LoadUserSites(SecondOpinion.UnitOfWorkScope unitOfWork)
        {
            var availSites = (this.Page as _default).CurrentUserAvailableSites;
            lstSites.DataSource = availSites;
            lstSites.DataBind();

            // With a single site there is no placeholder, so the "0" check in FieldsAreValid
            // cannot fire; with several, the user must pick one.
            if (availSites.Count() > 1)
            {
                lstSites.Items.Insert(0, new ListItem("--Choose a site--", "0")); //Default first value
                foreach (ListItem li in lstSites.Items)
                {
                    //This is lame but for now the only way we have to get the date format is looping through 
                    // all the selected sites. Loops 2 times
                    var df = availSites.Where(uss => uss.SiteID == int.Parse(li.Value)).Select(uss => uss.DateFormat).FirstOrDefault();
                    // The placeholder's value "0" matches no site, so it and any site without a
                    // format get "MM/dd/yyyy".
                    li.Attributes.Add("data-dateformat", df == null ? "MM/dd/yyyy" : df);
                }
            }
            // An existing patient is reloaded through this unit of work and its site is selected;
            // the site row is then hidden so the site is not changed here.
            if (Patient != null)
            {
                var patient = unitOfWork.DbContext.Patients.Where(p => p.PatientID == Patient.PatientID).FirstOrDefault();
                WebUtil.SelectListItemByValue(lstSites, patient.Site.Name, patient.Site.SiteID.ToString());
                trSites.Visible = false;
            }else {

                //if the patient hasn´t been created yet, and the parameters have been loaded for site, then set this site as the first on the list.
                if (Request["pidt"] != null)
                {
                    string pidt = Request["pidt"];

                    // Only a "Site" parameter type is handled; pid is parsed as an integer site
                    // ID, and an unknown ID leaves the list as bound.
                    if (pidt == "Site")
                    {
                        if (Request["pid"] != null)
                        {
                            int sitePid = int.Parse(Request["pid"]);
                            var site = Bus.Dal.GetSiteBySiteID(sitePid);

                            if (site != null)
                            {
                                WebUtil.SelectListItemByValue(lstSites, site.Name, site.SiteID.ToString());
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns true when the text does not match the format exactly under en-US rules; empty or
        /// null text also counts as an error.
        /// </summary>
        private bool isDateError(string date, string dateFormat)
        {
            DateTime parsedDate;
            if (!DateTime.TryParseExact(date, dateFormat, new CultureInfo("en-US"), DateTimeStyles.None, out parsedDate))
                return true;
            return false;
        }

        /// <summary>
        /// Runs all checks and records every failure, then reads formInput.HasFormInputErrors once;
        /// when errors are set they are shown and false is returned, so submit saves nothing.
        /// </summary>
        private bool FieldsAreValid()
        {
            using (new UnitOfWorkScope())
            {
                FormInputManager formInput = FormInputManager.Instance;
               
                // Each name field must be non-empty and may use only word characters, spaces and
                // the listed punctuation.
                formInput.EnsureFilledIn(txtVisibleID, fldVisibleID.ClientID, "The patient ID is required.", "^[ ',.()\\-\\w#&]+$", "The Patient ID can only contain letters, numbers, spaces, and the following: ,.()-_'#&.");
                formInput.EnsureFilledIn(txtFirstName, fldFirstName.ClientID, "The first name is required.", "^[ ',.()\\-\\w#&]+$", "The First Name can only contain letters, numbers, spaces, and the following: ,.()-_'#&.");
                formInput.EnsureFilledIn(txtLastName, fldLastName.ClientID, "The last name is required.", "^[ ',.()\\-\\w#&]+$", "The Last Name can only contain letters, numbers, spaces, and the following: ,.()-_'#&.");

                // Weight is optional; when present it must parse as an integer, which lets submit
                // use int.Parse on it.
                if (!string.IsNullOrEmpty(txtWeight.Text))
                {
                    int weight = 0;
                   
                    if (!int.TryParse(txtWeight.Text, out weight))
                    {
                        (Page as _default).addFormInputError(fldWeight, "Weight should be an integer value");
                    }
                }

                //Default the patient DOB i dthe user didnt input it. This is done for RT/RW submissions
                if (isDateError(txtDateOfBirth.Text, (this.Page as _default).getDateFormat()))
                {
                    // An empty birth date is replaced with the placeholder "01/01/1751"; load()
                    // shows a stored year of 1751 as blank.
                    if(String.IsNullOrEmpty(txtDateOfBirth.Text)) 
                    {
                        txtDateOfBirth.Text = "01/01/1751";
                    }
                    else
                    {
                        fldDateOfBirth.ShowError("A valid date is required.");
                    }
                }

                if (!String.IsNullOrEmpty(txtAge.Text))
                {
                    int age = 0;
                    // A failed parse leaves age at 0, so text such as "abc" fails the same test as
                    // "0" or "-3".
                    int.TryParse(txtAge.Text, out age);
                    if (age < 1)
                    {
                        fldAge.ShowError("Age should be an integer value.");
                    }
                }

                if (!string.IsNullOrEmpty(txtLastSeenWell.Text))
                {
                    // The four time fields are optional, but when filled they need the page's date
                    // format followed by " HH:mm", the same pattern toUTC uses.
                    if (isDateError(txtLastSeenWell.Text, (this.Page as _default).getDateFormat() + " HH:mm"))
                        fldLastSeenWell.ShowError("A valid date is required.");
                }

                if (!string.IsNullOrEmpty(txtArrivalAtED.Text))
                {
                    if (isDateError(txtArrivalAtED.Text, (this.Page as _default).getDateFormat() + " HH:mm"))
                        fldArrivalAtED.ShowError("A valid date is required.");
                }
                if (!string.IsNullOrEmpty(txtConsultBegan.Text))
                {
                    if (isDateError(txtConsultBegan.Text, (this.Page as _default).getDateFormat() + " HH:mm"))
                        fldConsultBegan.ShowError("A valid date is required.");
                }
                if (!string.IsNullOrEmpty(txtCTHead.Text))
                {
                    if (isDateError(txtCTHead.Text, (this.Page as _default).getDateFormat() + " HH:mm"))
                        fldCTHead.ShowError("A valid date is required.");
                }
                if (!rbFemale.Checked && !rbMale.Checked) fldGender.ShowError("Please choose a gender.");
                // "0" is the placeholder LoadUserSites inserts when there is more than one site.
                if (lstSites.SelectedItem.Value == "0") {
                    fldSiteName.ShowError("You must specify which site this patient is associated with.");
                }
                if (formInput.HasFormInputErrors)
                {
                    formInput.ShowFormInputErrors();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns true only when everything was saved and navigation to the referral was
        /// scheduled. It returns false on failed validation, and also when isNewPat finds possible
        /// duplicates, in which case nothing is written.
        /// </summary>
        public bool submit(bool isNewPat = false)
        {
            if (FieldsAreValid())
            {
                using (SecondOpinion.UnitOfWorkScope newUnitOfWork = new SecondOpinion.UnitOfWorkScope())
                {

                    // lstSites.SelectedValue is a site ID; validation has already rejected the
                    // placeholder "0" when it is listed.
                    var siteSelected = Bus.Dal.GetSiteBySiteID(Int32.Parse(lstSites.SelectedValue));
                    DateTime keyedDOB;
                    // Parsed with the same format the validation checked; the empty-date
                    // placeholder is parsed here too.
                    DateTime.TryParseExact(txtDateOfBirth.Text, (this.Page as _default).getDateFormat(), new CultureInfo("en-US"), DateTimeStyles.None, out keyedDOB);

                    // A match is a patient at the selected site with the same visible ID, or with
                    // the same last name and birth date (&& binds before ||).
                    if (isNewPat)
                    {
                        //The patient already exists
                        var matchedPatients = newUnitOfWork.DbContext.Patients
                        .Where(p => p.Site.SiteID == siteSelected.SiteID && (p.VisibleID == txtVisibleID.Text || p.LastName == txtLastName.Text && p.DateOfBirth == keyedDOB))
                        .Select(p => new
                        {
                            FirstName = p.FirstName,
                            LastName = p.LastName,
                            VisibleID = p.VisibleID,
                            PatientID = p.PatientID
                        }).ToList().Select(p => new matchedPatient()
                        {
                            FirstName = p.FirstName,
                            LastName = p.LastName,
                            VisibleID = p.VisibleID,
                            PatientID = p.PatientID
                        }).ToList();

                        // Possible duplicates are bound to lstvMatchedPatients and a client script
                        // opens the list when the window loads; returning false stops the save so
                        // the user can choose.
                        if (matchedPatients.Count > 0)
                        {
                            lstvMatchedPatients.DataSource = matchedPatients;
                            lstvMatchedPatients.DataBind();
                            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "matchedPatients", "$(window).load(function () { launchMatchedPatients(); });", true);
                            return false;
                        }
                    }

                    // A new patient is created and tracked by this unit of work. An existing one
                    // is loaded again through the same context so the edits below are saved by it.
                    if (Patient == null)
                    {
                        Patient = newUnitOfWork.DbContext.Create<Patient>();
                        Patient.CreatedDt = Patient.UpdatedDt = DateTime.Now;
                        Patient.Author = CurrentUser;
                        newUnitOfWork.DbContext.Add<Patient>(Patient);
                    }
                    else
                    {
                        Patient = newUnitOfWork.DbContext.Patients.Where(p => p.PatientID == Patient.PatientID).FirstOrDefault();
                    }

                    if (Referral == null)
                    {
                        Referral = newUnitOfWork.DbContext.Create<Referral>();
                        Referral.CreatedDt = Patient.UpdatedDt = DateTime.Now;
                        Referral.Author = CurrentUser;
                        newUnitOfWork.DbContext.Add<Referral>(Referral);
                    }
                    else
                    {
                        Referral = newUnitOfWork.DbContext.Referrals.Where(r => r.ReferralID == Referral.ReferralID).FirstOrDefault();
                    }

                    // Gender is stored as "M" only when rbMale is checked and "F" otherwise;
                    // validation has required one of the two.
                    Patient.UpdatedDt = DateTime.Now;
                    Patient.FirstName = txtFirstName.Text;
                    Patient.LastName = txtLastName.Text;
                    Patient.VisibleID = txtVisibleID.Text;
                    Patient.DateOfBirth = keyedDOB;
                    if (rbMale.Checked) Patient.Gender = "M";
                    else Patient.Gender = "F";
                    Patient.Weight = String.IsNullOrEmpty(txtWeight.Text) ? 0 : int.Parse(txtWeight.Text);
                    Patient.isWeightKGS = rbWeightKGS.Checked;
                    Patient.Site = siteSelected;

                    // The patient is saved before the referral is filled in, so the referral is
                    // linked to a saved patient.
                    newUnitOfWork.SaveChanges();

                    Referral.UpdatedDt = DateTime.Now;
                    Referral.Patient = Patient;
                    Referral.Body = txtBody.Text;
                    Referral.SecondaryID = txtReferralID.Text;
                    Referral.Summary = "StrokeProtocol";
                    // The referral always gets the Neurology specialty, urgency 4 and Ready set to
                    // true.
                    Referral.Specialty = newUnitOfWork.DbContext.Specialties.Where(s => s.Name == "Neurology").FirstOrDefault();
                    Referral.Urgency = 4;
                    Referral.Ready = true;
                    newUnitOfWork.SaveChanges();

                    // The two external updates run after both saves and use the saved patient.
                    ZimbraLink link = new ZimbraLink();
                    link.createZimbraContact(Patient);
                    SOOEMRAPI.updatePatient(Patient, CurrentUserID);

                    // A document is created only on the first submit; later submits reuse
                    // Document, and the registration below is keyed by its DocumentID.
                    if (Document == null)
                    {
                        var doc = ((_default)this.Page).CreateDoc(newUnitOfWork, "81806969-34bf-428b-9dbb-f2ad6be634d6", string.Empty, "Referral");
                        doc.CreatedDt = doc.UpdatedDt = DateTime.Now;
                        newUnitOfWork.SaveChanges();
                        Document = doc;
                    }

                    // isNewPat decides the audit action, not whether a patient was actually
                    // created here.
                    LogSubmit(isNewPat);

                }

                //Now update Registration props
                using (UnitOfWorkScope newOtherUnitOfWork = new UnitOfWorkScope())
                {
                    // One registration row per document: it is looked up by DocumentID and created
                    // only when missing.
                    var regRecord = newOtherUnitOfWork.DbContext.Registrations.Where(r => r.DocumentID == Document.DocumentID).FirstOrDefault();
                    if (regRecord == null)
                    {
                        regRecord = newOtherUnitOfWork.DbContext.Create<Registration>();
                        regRecord.DocumentID = Document.DocumentID;
                        newOtherUnitOfWork.DbContext.Add<Registration>(regRecord);
                    }
                    regRecord.HandednessRight = rbRight.Checked;
                    regRecord.HandednessLeft = rbLeft.Checked;
                    regRecord.HandednessUnknown = rbUnknown.Checked;
                    // Only the "Yes" buttons are read, so if neither button is checked the value
                    // is false.
                    regRecord.OnsetWitnessed = rbOWYes.Checked; //Yes if checked
                    regRecord.WokeWithSymptoms = rbWWSYes.Checked; //Yes if check
                    // Empty age is stored as 0, which load() shows as blank.
                    regRecord.Age = String.IsNullOrEmpty(txtAge.Text) ? 0 : Int32.Parse(txtAge.Text);
                    // Each time is written only when its textbox has text; an empty textbox leaves
                    // any stored value unchanged.
                    if (!String.IsNullOrEmpty(txtLastSeenWell.Text))
                    {
                        regRecord.LastSeenWell = toUTC(txtLastSeenWell.Text);
                    }
                    if (!String.IsNullOrEmpty(txtArrivalAtED.Text))
                    {
                        regRecord.ArrivalAtED = toUTC(txtArrivalAtED.Text);
                    }
                    if (!String.IsNullOrEmpty(txtConsultBegan.Text))
                    {
                        regRecord.ConsutBegan = toUTC(txtConsultBegan.Text);
                    }
                    if (!String.IsNullOrEmpty(txtCTHead.Text))
                    {
                        regRecord.CTHead = toUTC(txtCTHead.Text);
                    }
                    newOtherUnitOfWork.SaveChanges();
                }
                // Tells the parent window to open the saved referral by its ID.
                string outputDiv = "parent.ObjHandler.navigate('Referral'," + Referral.ReferralID + ");";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Navigate", outputDiv, true);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses text in the page's date format plus " HH:mm" and marks the result as UTC without
        /// shifting it; "14:30" stays 14:30. If parsing fails the result is DateTime.MinValue
        /// marked as UTC.
        /// </summary>
        DateTime toUTC(string datetime)
        {
            DateTime myDate;
            DateTime.TryParseExact(datetime, (this.Page as _default).getDateFormat() + " HH:mm", new CultureInfo("en-US"), DateTimeStyles.None, out myDate);

            return DateTime.SpecifyKind(myDate, DateTimeKind.Utc);
        }

        /// <summary>
        /// Called from parents window after the form has been loaded. we need to do some stuff after the controls have been loaded.
        /// This is better than just chucking it into the code behind page directly
        /// </summary>
        public void load()
        {
            // The same format string is used for birth date display and, with " HH:mm", for the
            // four time fields.
            var dateFormat = (this.Page as _default).getDateFormat();
            using (SecondOpinion.UnitOfWorkScope newUnitOfWork = new SecondOpinion.UnitOfWorkScope())
            {
                LoadUserSites(newUnitOfWork);
                // The site label is blank until a patient exists.
                lblSiteName.Text = Patient == null ? "" : Patient.Site.Name;

                //This if structure is only for PATION record data
                if (Patient != null)
                {
                    txtFirstName.Text = lblFirstName.Text = Patient.FirstName;
                    txtLastName.Text = lblLastName.Text = Patient.LastName;
                    txtVisibleID.Text = lblVisibleID.Text = Patient.VisibleID;
                    // A birth year of 1751 is the placeholder submit stores for a missing date, so
                    // it is shown blank.
                    txtDateOfBirth.Text = lblDateOfBirth.Text = Patient.DateOfBirth.Year == 1751 ? "" : Patient.DateOfBirth.ToString(dateFormat);
                    rbMale.Checked = (Patient.Gender == "M");
                    rbFemale.Checked = (Patient.Gender == "F");
                    lblGender.Text = Patient.Gender == "M" ? "Male" : (Patient.Gender == "F" ? "Female" : "");
                    // Weight is shown as stored, so an empty weight saved as 0 comes back as "0".
                    txtWeight.Text = lblWeight.Text = Patient.Weight.ToString();
                    rbWeightKGS.Checked = Patient.isWeightKGS;
                    rbWeightLBS.Checked = !Patient.isWeightKGS;
                    // The unit is appended only to the read-only label, not to the textbox.
                    lblWeight.Text += " " + (Patient.isWeightKGS ? "kgs" : "lbls");
                    (this.Page as _default).change_hidPatientID(Patient.PatientID.ToString());
                }
                if (Referral != null)
                {
                    txtReferralID.Text = Referral.SecondaryID;
                    // The plain label text is HTML-encoded, while the body is passed through
                    // HtmlSanitizer with the "face" attribute allowed, so font faces like the
                    // default body's survive.
                    lblReferralID.Text = HttpUtility.HtmlEncode(Referral.SecondaryID);
                    txtBody.Text = Referral.Body;
                    lblReferralBody.Text = new HtmlSanitizer { AllowedAttributes = { "face" } }.Sanitize(txtBody.Text);
                    (this.Page as _default).change_hidReferralID(Referral.ReferralID.ToString());
                }
                else
                {
                    // A new referral starts with an opening font tag in the body editor.
                    txtBody.Text = "<font face=\"times new roman,times,serif\" size=\"4\">";
                }
            }
            using (UnitOfWorkScope newOtherUnitOfWork = new UnitOfWorkScope())
            {
                //Now Fill data from Registration
                if (Document != null)
                {
                    // Looked up by document, the same key submit uses; without a row the
                    // registration controls keep their markup defaults.
                    var regRecord = newOtherUnitOfWork.DbContext.Registrations.Where(r => r.DocumentID == Document.DocumentID).FirstOrDefault();
                    if (regRecord != null)
                    {
                        rbRight.Checked = regRecord.HandednessRight;
                        rbLeft.Checked = regRecord.HandednessLeft;
                        rbUnknown.Checked = regRecord.HandednessUnknown;

                        // The label shows the text of the first checked handedness button, in the
                        // order right, left, unknown, or nothing.
                        lblHandedness.Text =
                            rbRight.Checked ? rbRight.Text :
                            (rbLeft.Checked ? rbLeft.Text :
                            (rbUnknown.Checked ? rbUnknown.Text :
                            ""));

                        rbOWYes.Checked = regRecord.OnsetWitnessed;
                        rbOWNo.Checked = !regRecord.OnsetWitnessed;
                        lblOnsetWitnessed.Text = regRecord.OnsetWitnessed ? "Yes" : "No";

                        rbWWSYes.Checked = regRecord.WokeWithSymptoms;
                        rbWWSNo.Checked = !regRecord.WokeWithSymptoms;
                        lblWokeWithSymptoms.Text = regRecord.WokeWithSymptoms ? "Yes" : "No";

                        // A default DateTime means the time was never set (submit writes only
                        // non-empty fields), so it is shown blank.
                        DateTime emptyDate = new DateTime();
                        txtLastSeenWell.Text = lblLastSeenWell.Text = regRecord.LastSeenWell == emptyDate ? "" : regRecord.LastSeenWell.ToString(dateFormat + " HH:mm");
                        // Each hCompUTC hidden field is reset to "0" whenever its textbox is
                        // filled from the server.
                        hCompUTCtxtLastSeenWell.Value = "0";
                        txtArrivalAtED.Text = lblArrivalAtED.Text = regRecord.ArrivalAtED == emptyDate ? "" : regRecord.ArrivalAtED.ToString(dateFormat + " HH:mm");
                        hCompUTCtxtArrivalAtED.Value = "0";
                        txtConsultBegan.Text = lblConsultBegan.Text = regRecord.ConsutBegan == emptyDate ? "" : regRecord.ConsutBegan.ToString(dateFormat + " HH:mm");
                        hCompUTCtxtConsultBegan.Value = "0";
                        txtCTHead.Text = lblCTHead.Text = regRecord.CTHead == emptyDate ? "" : regRecord.CTHead.ToString(dateFormat + " HH:mm");
                        hCompUTCtxtCTHead.Value = "0";
                        // Age 0 is what submit stores for an empty age, so it is shown blank.
                        txtAge.Text = lblAge.Text = regRecord.Age == 0 ? "" : regRecord.Age.ToString();
                    }

                    (this.Page as _default).change_hidDocumentID(Document.DocumentID.ToString());
                }
            }

            // With no stored value, last-seen-well defaults to the current UTC time in the same
            // format.
            if (string.IsNullOrEmpty(txtLastSeenWell.Text))
            {
                txtLastSeenWell.Text = DateTime.UtcNow.ToString(dateFormat + " HH:mm");
                hCompUTCtxtLastSeenWell.Value = "0";
            }

            // change view panels when form is loaded or reloaded but not saved
            EditModeChanged(new object(), new EventArgs());
        }
        #endregion

        /// <summary>
        /// Hands the ID held in hidExistingPatientID to the page to continue with that existing
        /// patient; it is parsed with Int32.Parse.
        /// </summary>
        protected void btnNewPatient_Click(object sender, EventArgs e)
        {
            (Page as _default).submitFromExistingPatient(Int32.Parse(this.hidExistingPatientID.Value));
        }


        /// <summary>
        /// Row type bound to lstvMatchedPatients when submit finds possible duplicates.
        /// </summary>
        private class matchedPatient
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string VisibleID { get; set; }
            public int PatientID { get; set; }
        }
    }
}
