/*
 * Shows and edits one set of stroke-scale answers stored in a NIHSScale row keyed by the current
 * Document's ID. load() reads that row, sets each question group's radio buttons from its boolean
 * columns, and fills the read-only labels with the checked option's text and its data-NIHSScore
 * value. submit() validates the administered date, then writes every radio state and explanation
 * back to the same row, creating the row if none exists. EditModeChanged keeps the buttons and the
 * edit/read panels in step with FormBasePage.InEditMode. Whether the host page is _default or
 * another page (treated as a popout, remembered in ViewState) decides where the date format comes
 * from and which buttons appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SecondOpinion;
using MediaFuture.Web.FormInput;
using System.Globalization;

namespace StrokeProtocol
{

    public class NIHSS : SecondOpinion.SOBaseUserControl
    {
        /// <summary>
        /// Result of scanning one radio group: the text to show in the read-only label and the
        /// score copied as a string straight from the checked button's data-NIHSScore attribute.
        /// </summary>
        public class checkedNIHSSRB
        {
            public string text { get; set; }
            public string score { get; set; }
        }

        #region Controls

        protected HiddenField hCompUTCtxtDateAdministered;
        /// <summary>
        /// Fallback date format, read whenever the host page cannot be cast to _default (the popout
        /// case).
        /// </summary>
        protected HiddenField hfDateFormat;
        protected HiddenField hfToLocalTime;
        protected Panel pnlRead;
        protected Label lblDateAdministered;
        protected Label lblSubmittedByUser2;
        protected Label lblLevelOfCons;
        protected Label lblLOCQuestions;
        protected Label lblLOCCommands;
        protected Label lblBestGaze;
        protected Label lblVisual;
        protected Label lblFacialPalsy;
        protected Label lblMotorArmLeft;
        protected Label lblMotorArmRight;
        protected Label lblMotorLegLeft;
        protected Label lblMotorLegRight;
        protected Label lblLimbAtaxia;
        protected Label lblSensory;
        protected Label lblBestLanguage;
        protected Label lblDysarthria;
        protected Label lblExtinction;
        protected Label lblTotalScore2;
        protected Panel pnlEdit;
        protected Button btnLaunchNIHSSPopout;
        protected Button btnLaunchNIHSSPopoutVideo;
        protected FormInputField fldDateAdministered;
        protected TextBox txtDateAdministered;
        protected Label lblTimeZone1;
        protected Label lblSubmittedByUser;
        protected RadioButton radConsciousness0;
        protected RadioButton radConsciousness1;
        protected RadioButton radConsciousness2;
        protected RadioButton radConsciousness3;
        protected RadioButton radLocQuestions0;
        protected RadioButton radLocQuestions1;
        protected RadioButton radLocQuestions2;
        protected RadioButton radLocCommands0;
        protected RadioButton radLocCommands1;
        protected RadioButton radLocCommands2;
        protected RadioButton radBestGaze0;
        protected RadioButton radBestGaze1;
        protected RadioButton radBestGaze2;
        protected RadioButton radVisual0;
        protected RadioButton radVisual1;
        protected RadioButton radVisual2;
        protected RadioButton radVisual3;
        protected RadioButton radFacialPalsy0;
        protected RadioButton radFacialPalsy1;
        protected RadioButton radFacialPalsy2;
        protected RadioButton radFacialPalsy3;
        protected RadioButton radMotorArmLeft0;
        protected RadioButton radMotorArmLeft1;
        protected RadioButton radMotorArmLeft2;
        protected RadioButton radMotorArmLeft3;
        protected RadioButton radMotorArmLeft4;
        protected RadioButton radMotorArmLeftUn;
        protected TextBox txtMotorArmLeft;
        protected RadioButton radMotorArmRight0;
        protected RadioButton radMotorArmRight1;
        protected RadioButton radMotorArmRight2;
        protected RadioButton radMotorArmRight3;
        protected RadioButton radMotorArmRight4;
        protected RadioButton radMotorArmRightUn;
        protected TextBox txtMotorArmRight;
        protected RadioButton radMotorLegLeft0;
        protected RadioButton radMotorLegLeft1;
        protected RadioButton radMotorLegLeft2;
        protected RadioButton radMotorLegLeft3;
        protected RadioButton radMotorLegLeft4;
        protected RadioButton radMotorLegLeftUn;
        protected TextBox txtMotorLegLeft;
        protected RadioButton radMotorLegRight0;
        protected RadioButton radMotorLegRight1;
        protected RadioButton radMotorLegRight2;
        protected RadioButton radMotorLegRight3;
        protected RadioButton radMotorLegRight4;
        protected RadioButton radMotorLegRightUn;
        protected TextBox txtMotorLegRight;
        protected RadioButton radLimbAtaxia0;
        protected RadioButton radLimbAtaxia1;
        protected RadioButton radLimbAtaxia2;
        protected RadioButton radLimbAtaxiaUn;
        protected TextBox txtAtaxia;
        protected RadioButton radSensory0;
        protected RadioButton radSensory1;
        protected RadioButton radSensory2;
        protected RadioButton radBestLanguage0;
        protected RadioButton radBestLanguage1;
        protected RadioButton radBestLanguage2;
        protected RadioButton radBestLanguage3;
        protected RadioButton radDysarthria0;
        protected RadioButton radDysarthria1;
        protected RadioButton radDysarthria2;
        protected RadioButton radDysarthriaUn;
        protected TextBox txtDysarthria;
        protected RadioButton radExtinction0;
        protected RadioButton radExtinction1;
        protected RadioButton radExtinction2;
        protected Label lblTotalScore;

        #endregion

        #region Page Properties

        /// <summary>
        /// Proxies the host FormBasePage's document; a null Document means load() has no record to
        /// read and submit() saves nothing.
        /// </summary>
        private Document Document
        {
            get { return FormBasePage.Document; }
            set { FormBasePage.Document = value; }
        }

        private Boolean InEditMode
        {
            get { return FormBasePage.InEditMode; }
        }

        /// <summary>
        /// Kept in ViewState so the flag survives postbacks; a missing key reads as false.
        /// </summary>
        private Boolean isPopout
        {
            get { return ViewState["isPopout"] != null && ((Boolean)ViewState["isPopout"]); }
            set { ViewState["isPopout"] = value;  }
        }
        #endregion

        #region Page events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The cast throws when the host page is not _default, so reaching the catch is how
            // this control detects that it runs in a popout.
            try
            {
                ((_default)this.Page).EditModeChanged += EditModeChanged; //If exception is found, this is a child.
                isPopout = false; 
            }
            catch (Exception ex)
            {
                // No EditModeChanged event is wired in a popout, so the buttons are refreshed here
                // directly instead.
                isPopout = true;

                updateControls();
            }
        }

        /// <summary>
        /// Handles when edit mode changes
        /// </summary>
        protected void EditModeChanged(object sender, EventArgs e)
        {
            // Buttons first, then panels; load() also calls this directly so both happen even when
            // no event fires.
            updateControls();
            changeViewPanels();
        }

        /// <summary>
        /// Exactly one of the two panels is visible at a time, chosen by the host page's edit mode.
        /// </summary>
        private void changeViewPanels()
        {
            this.pnlEdit.Visible = this.InEditMode;
            this.pnlRead.Visible = !this.InEditMode;
        }

        #endregion

        /// <summary>
        /// Walks the buttons in list order and takes the first checked one; if none is checked the
        /// result is empty text with score "0". When the checked button is rbWithTextBox, the text
        /// box contents are appended after a space, so a button reading "Amputation" with box text
        /// "left arm" yields "Amputation left arm". txtForRB is dereferenced in that case and must
        /// not be null when rbWithTextBox is passed. The score is whatever the button's
        /// data-NIHSScore attribute holds.
        /// </summary>
        private checkedNIHSSRB buildLabelForRadioButtons(List<RadioButton> radioButtons, RadioButton rbWithTextBox = null, TextBox txtForRB = null)
        {
            checkedNIHSSRB rbReturn = new checkedNIHSSRB()
            { text = "", score = "0" };

            foreach (RadioButton rb in radioButtons)
            {
                if (rb.Checked)
                {
                    rbReturn.text = rb.Text;
                    rbReturn.score = rb.Attributes["data-NIHSScore"];
                    if (rb == rbWithTextBox)
                    {
                        // Only the free-typed text box value is HTML-encoded before it goes into a
                        // label; the button's own Text is used as is.
                        rbReturn.text += " " + HttpUtility.HtmlEncode(txtForRB.Text);
                    }
                    // Stored booleans can mark more than one option; the break makes the earliest
                    // checked button in the list win.
                    break;
                }
            }

            return rbReturn;
        }

        /// <summary>
        /// Loads data.
        /// </summary>
        public void load()
        {
            // Same host-page test as Page_Load: the _default page supplies the format, any other
            // host uses the hidden field.
            string dateFormat;

            try
            {
                dateFormat = ((_default)this.Page).getDateFormat();
            }
            catch (Exception e)
            {
                dateFormat = this.hfDateFormat.Value;
            }

            // Stays 0 when a Document exists but has no scale row, so the user lookup below runs
            // with ID 0 and the submitter labels keep their previous text unless a user with that
            // ID exists.
            int TakenByUserID = 0;
            using (UnitOfWorkScope uow = new UnitOfWorkScope())
            {
                if (Document != null)
                {
                    // Only the first row for the document is used; submit() looks the row up the
                    // same way, so both read and write touch the same row.
                    NIHSScale nihssRecord = uow.DbContext.NIHSScales.Where(e => e.DocumentID == this.Document.DocumentID).FirstOrDefault();
                    if (nihssRecord != null)
                    {
                        checkedNIHSSRB rbTemp = null;
                        // An unset TimeTaken (DateTime's default) shows as empty; otherwise it is
                        // formatted as stored with the page's date format plus " HH:mm", the same
                        // pattern FieldsAreValid and toUTC parse, so a redisplayed value posts
                        // back in a form that validates.
                        txtDateAdministered.Text = lblDateAdministered.Text = (nihssRecord.TimeTaken == default(DateTime) ? "" : nihssRecord.TimeTaken.ToString(dateFormat + " HH:mm"));
                        hCompUTCtxtDateAdministered.Value = "0";
                        // The recorded administrator, not the viewer, is shown as the submitter
                        // for an existing record.
                        TakenByUserID = nihssRecord.AdministeredBy;
                        //Level of Consciousness 1.a
                        radConsciousness0.Checked = nihssRecord.levelOfConcAlert;
                        radConsciousness1.Checked = nihssRecord.levelOfConcnNotAlertArousable;
                        radConsciousness2.Checked = nihssRecord.levelOfConcNotAlertNonStereo;
                        radConsciousness3.Checked = nihssRecord.levelOfConcOnlyWReflex;
                        // Each group follows the same pattern: set every button from its column,
                        // then rebuild the label from the buttons just set, so the label matches
                        // the edit view.
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radConsciousness0, radConsciousness1, radConsciousness2, radConsciousness3 });
                        lblLevelOfCons.Text = rbTemp.text;
                        // The score travels in the rendered label markup as a data-NIHSScore
                        // attribute rather than as visible text.
                        lblLevelOfCons.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Level of Consciousness Questions 1.b
                        radLocQuestions0.Checked = nihssRecord.LOCQBoth;
                        radLocQuestions1.Checked = nihssRecord.LOCQOne;
                        radLocQuestions2.Checked = nihssRecord.LOCQNone;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radLocQuestions0, radLocQuestions1, radLocQuestions2 });
                        lblLOCQuestions.Text = rbTemp.text;
                        lblLOCQuestions.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Level of Consciousness Commands 1.c
                        radLocCommands0.Checked = nihssRecord.LOCCBoth;
                        radLocCommands1.Checked = nihssRecord.LOCCOne;
                        radLocCommands2.Checked = nihssRecord.LOCCNone;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radLocCommands0, radLocCommands1, radLocCommands2 });
                        lblLOCCommands.Text = rbTemp.text;
                        lblLOCCommands.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Best Gaze 2
                        radBestGaze0.Checked = nihssRecord.BestGazeNormal;
                        radBestGaze1.Checked = nihssRecord.BestGazePartial;
                        radBestGaze2.Checked = nihssRecord.BestGazeForced;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radBestGaze0, radBestGaze1, radBestGaze2 });
                        lblBestGaze.Text = rbTemp.text;
                        lblBestGaze.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Visual 3
                        radVisual0.Checked = nihssRecord.VisualLossNone;
                        radVisual1.Checked = nihssRecord.VisualLossPartial;
                        radVisual2.Checked = nihssRecord.VisualLossComplete;
                        radVisual3.Checked = nihssRecord.VisualLossBilateral;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radVisual0, radVisual1, radVisual2, radVisual3 });
                        lblVisual.Text = rbTemp.text;
                        lblVisual.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Facial Palsy 4
                        radFacialPalsy0.Checked = nihssRecord.FacialPalsNormal;
                        radFacialPalsy1.Checked = nihssRecord.FacialPalsMinor;
                        radFacialPalsy2.Checked = nihssRecord.FacialPalsPartial;
                        radFacialPalsy3.Checked = nihssRecord.FacialPalsComplete;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radFacialPalsy0, radFacialPalsy1, radFacialPalsy2, radFacialPalsy3 });
                        lblFacialPalsy.Text = rbTemp.text;
                        lblFacialPalsy.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Motor Arm Left 5
                        radMotorArmLeft0.Checked = nihssRecord.MALNoDrift;
                        radMotorArmLeft1.Checked = nihssRecord.MALDrift;
                        radMotorArmLeft2.Checked = nihssRecord.MALSomeGravityEffort;
                        radMotorArmLeft3.Checked = nihssRecord.MALNoGravityEffort;
                        radMotorArmLeft4.Checked = nihssRecord.MALNoMovement;
                        radMotorArmLeftUn.Checked = nihssRecord.MALAmputation;
                        // The explanation must be in the text box before the label is built,
                        // because buildLabelForRadioButtons reads it from there.
                        txtMotorArmLeft.Text = nihssRecord.MALAmputationExplanation;
                        // Passing the last button and its text box appends the explanation to the
                        // label only when that button is the checked one.
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radMotorArmLeft0, radMotorArmLeft1, radMotorArmLeft2, radMotorArmLeft3, radMotorArmLeft4, radMotorArmLeftUn }, radMotorArmLeftUn, txtMotorArmLeft);
                        lblMotorArmLeft.Text = rbTemp.text;
                        lblMotorArmLeft.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Motor Arm Right 5
                        radMotorArmRight0.Checked = nihssRecord.MARNoDrift;
                        radMotorArmRight1.Checked = nihssRecord.MARDrift;
                        radMotorArmRight2.Checked = nihssRecord.MARSomeGravityEffort;
                        radMotorArmRight3.Checked = nihssRecord.MARNoGravityEffort;
                        radMotorArmRight4.Checked = nihssRecord.MARNoMovement;
                        radMotorArmRightUn.Checked = nihssRecord.MARAmputation;
                        txtMotorArmRight.Text = nihssRecord.MARAmputationExplanation;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radMotorArmRight0, radMotorArmRight1, radMotorArmRight2, radMotorArmRight3, radMotorArmRight4, radMotorArmRightUn }, radMotorArmRightUn, txtMotorArmRight);
                        lblMotorArmRight.Text = rbTemp.text;
                        lblMotorArmRight.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Motor Leg Left 6
                        radMotorLegLeft0.Checked = nihssRecord.MLLNoDrift;
                        radMotorLegLeft1.Checked = nihssRecord.MLLDrift;
                        radMotorLegLeft2.Checked = nihssRecord.MLLSomeGravityEffort;
                        radMotorLegLeft3.Checked = nihssRecord.MLLNoGravityEffort;
                        radMotorLegLeft4.Checked = nihssRecord.MLLNoMovement;
                        radMotorLegLeftUn.Checked = nihssRecord.MLLAmputation;
                        txtMotorLegLeft.Text = nihssRecord.MLLAmputationExplanation;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radMotorLegLeft0, radMotorLegLeft1, radMotorLegLeft2, radMotorLegLeft3, radMotorLegLeft4, radMotorLegLeftUn }, radMotorLegLeftUn, txtMotorLegLeft);
                        lblMotorLegLeft.Text = rbTemp.text;
                        lblMotorLegLeft.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Motor Leg Right 6
                        radMotorLegRight0.Checked = nihssRecord.MLRNoDrift;
                        radMotorLegRight1.Checked = nihssRecord.MLRDrift;
                        radMotorLegRight2.Checked = nihssRecord.MLRSomeGravityEffort;
                        radMotorLegRight3.Checked = nihssRecord.MLRNoGravityEffort;
                        radMotorLegRight4.Checked = nihssRecord.MLRNoMovement;
                        radMotorLegRightUn.Checked = nihssRecord.MLRAmputation;
                        txtMotorLegRight.Text = nihssRecord.MLRAmputationExplanation;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radMotorLegRight0, radMotorLegRight1, radMotorLegRight2, radMotorLegRight3, radMotorLegRight4, radMotorLegRightUn }, radMotorLegRightUn, txtMotorLegRight);
                        lblMotorLegRight.Text = rbTemp.text;
                        lblMotorLegRight.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Limb Ataxia 7
                        radLimbAtaxia0.Checked = nihssRecord.LimbAtaxiaAbsent;
                        radLimbAtaxia1.Checked = nihssRecord.LimbAtaxiaOneLimb;
                        radLimbAtaxia2.Checked = nihssRecord.LimbAtaxiaTwoLimbs;
                        radLimbAtaxiaUn.Checked = nihssRecord.LimbAtaxiaAmputation;
                        txtAtaxia.Text = nihssRecord.LimbAtaxiaAmputationExplanation;
                        // Same pattern as the motor groups: the explanation is appended only when
                        // the last button is checked.
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radLimbAtaxia0, radLimbAtaxia1, radLimbAtaxia2, radLimbAtaxiaUn }, radLimbAtaxiaUn, txtAtaxia);
                        lblLimbAtaxia.Text = rbTemp.text;
                        lblLimbAtaxia.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Sensory 8
                        radSensory0.Checked = nihssRecord.SensoryNormal;
                        radSensory1.Checked = nihssRecord.SensoryMildToModerateLoss;
                        radSensory2.Checked = nihssRecord.SensoryTotalLoss;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radSensory0, radSensory1, radSensory2 });
                        lblSensory.Text = rbTemp.text;
                        lblSensory.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Best Language 9
                        radBestLanguage0.Checked = nihssRecord.BestLanguageNoAphasia;
                        radBestLanguage1.Checked = nihssRecord.BestLanguageMildToModerateAphasia;
                        radBestLanguage2.Checked = nihssRecord.BestLanguageSevereAphasia;
                        radBestLanguage3.Checked = nihssRecord.BestLanguageMute;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radBestLanguage0, radBestLanguage1, radBestLanguage2, radBestLanguage3 });
                        lblBestLanguage.Text = rbTemp.text;
                        lblBestLanguage.Attributes.Add("data-NIHSScore", rbTemp.score);

                        //Dysarthria 10
                        radDysarthria0.Checked = nihssRecord.DysarthriaNormal;
                        radDysarthria1.Checked = nihssRecord.DysarthriaMildToModerate;
                        radDysarthria2.Checked = nihssRecord.DysarthriaSevere;
                        radDysarthriaUn.Checked = nihssRecord.DysarthriaIntubated;
                        txtDysarthria.Text = nihssRecord.DysarthriaIntubatedExplanation;
                        // The fourth button carries the explanation text box, as in the motor and
                        // ataxia groups.
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radDysarthria0, radDysarthria1, radDysarthria2, radDysarthriaUn }, radDysarthriaUn, txtDysarthria);
                        lblDysarthria.Text = rbTemp.text;
                        lblDysarthria.Attributes.Add("data-NIHSScore", rbTemp.score);


                        //Extinction 11
                        radExtinction0.Checked = nihssRecord.ExtAndInattentionNoAbnormality;
                        radExtinction1.Checked = nihssRecord.ExtAndInattentionVisualOthers;
                        radExtinction2.Checked = nihssRecord.ExtAndInattentionProfound;
                        rbTemp = buildLabelForRadioButtons(new List<RadioButton>() { radExtinction0, radExtinction1, radExtinction2 });
                        lblExtinction.Text = rbTemp.text;
                        lblExtinction.Attributes.Add("data-NIHSScore", rbTemp.score);
                    }
                }
                else
                {
                    // With no document there is nothing to read, so the current user is shown as
                    // the one submitting.
                    TakenByUserID = this.CurrentUserID;
                }
            }

            // A separate unit of work is opened for the user lookup, after the first one has been
            // disposed.
            using (SecondOpinion.UnitOfWorkScope uow = new SecondOpinion.UnitOfWorkScope())
            {
                User TakenByUser = uow.DbContext.Users.Where(u => u.UserID == TakenByUserID).FirstOrDefault();
                // First and last name are joined with a space and HTML-encoded, then written to
                // both the edit and read submitter labels.
                if (TakenByUser != null) { lblSubmittedByUser2.Text = lblSubmittedByUser.Text = HttpUtility.HtmlEncode(TakenByUser.FirstName + " " + TakenByUser.LastName); }
            }
            // load() finishes by refreshing buttons and panels itself, passing a throwaway sender,
            // so the view is right even in a popout where no event handler is attached.
            updateControls();
            this.EditModeChanged(new Object(), new EventArgs());
        }

        /// <summary>
        /// Both launch buttons are hidden first; only the video button is ever shown again, and
        /// only when the host is _default and the page is in edit mode.
        /// </summary>
        private void updateControls()
        {
            this.btnLaunchNIHSSPopout.Visible = false;
            this.btnLaunchNIHSSPopoutVideo.Visible = false;
            if (!isPopout)
            {
                if (InEditMode)
                {
                    this.btnLaunchNIHSSPopoutVideo.Visible = true;
                }
                else
                {
                    this.btnLaunchNIHSSPopout.Visible = false;
                    this.btnLaunchNIHSSPopoutVideo.Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns false only when validation fails. With no Document it returns true without
        /// saving anything, so callers cannot tell a save from a skip.
        /// </summary>
        public bool submit()
        {
            if (FieldsAreValid())
            {
                if (Document != null)
                {
                    using (UnitOfWorkScope uow = new UnitOfWorkScope())
                    {
                        NIHSScale nihssRecord = null;

                        // Reuses the document's existing row when there is one, otherwise creates
                        // a new row tied to this document and adds it to the context.
                        nihssRecord = uow.DbContext.NIHSScales.Where(e => e.DocumentID == this.Document.DocumentID).FirstOrDefault();
                        if (nihssRecord == null)
                        {
                            nihssRecord = uow.DbContext.Create<NIHSScale>();
                            nihssRecord.DocumentID = Document.DocumentID;
                            uow.DbContext.Add(nihssRecord);
                        }

                        // An empty date box leaves TimeTaken as it was; a new row keeps DateTime's
                        // default, which load() later shows as blank.
                        if (!String.IsNullOrEmpty(this.txtDateAdministered.Text))
                        {
                            // The text was already checked by FieldsAreValid against the same
                            // format, so the parse inside toUTC is expected to succeed here.
                            nihssRecord.TimeTaken = toUTC(this.txtDateAdministered.Text);
                        }
                        if (nihssRecord.AdministeredBy < 1) { nihssRecord.AdministeredBy = this.CurrentUserID; } //AdministeredBy should only be overwritten when the value is invalid.

                        // Every column is overwritten from the current Checked state, so a group
                        // left with nothing checked is stored as all false for that group.
                        nihssRecord.levelOfConcAlert = radConsciousness0.Checked;
                        nihssRecord.levelOfConcnNotAlertArousable = radConsciousness1.Checked;
                        nihssRecord.levelOfConcNotAlertNonStereo = radConsciousness2.Checked;
                        nihssRecord.levelOfConcOnlyWReflex = radConsciousness3.Checked;

                        nihssRecord.LOCQBoth = radLocQuestions0.Checked;
                        nihssRecord.LOCQOne = radLocQuestions1.Checked;
                        nihssRecord.LOCQNone = radLocQuestions2.Checked;

                        nihssRecord.LOCCBoth = radLocCommands0.Checked;
                        nihssRecord.LOCCOne = radLocCommands1.Checked;
                        nihssRecord.LOCCNone = radLocCommands2.Checked;

                        nihssRecord.BestGazeNormal = radBestGaze0.Checked;
                        nihssRecord.BestGazePartial = radBestGaze1.Checked;
                        nihssRecord.BestGazeForced = radBestGaze2.Checked;

                        nihssRecord.VisualLossNone = radVisual0.Checked;
                        nihssRecord.VisualLossPartial = radVisual1.Checked;
                        nihssRecord.VisualLossComplete = radVisual2.Checked;
                        nihssRecord.VisualLossBilateral = radVisual3.Checked;

                        nihssRecord.FacialPalsNormal = radFacialPalsy0.Checked;
                        nihssRecord.FacialPalsMinor = radFacialPalsy1.Checked;
                        nihssRecord.FacialPalsPartial = radFacialPalsy2.Checked;
                        nihssRecord.FacialPalsComplete = radFacialPalsy3.Checked;

                        nihssRecord.MALNoDrift = radMotorArmLeft0.Checked;
                        nihssRecord.MALDrift = radMotorArmLeft1.Checked;
                        nihssRecord.MALSomeGravityEffort = radMotorArmLeft2.Checked;
                        nihssRecord.MALNoGravityEffort = radMotorArmLeft3.Checked;
                        nihssRecord.MALNoMovement = radMotorArmLeft4.Checked;
                        nihssRecord.MALAmputation = radMotorArmLeftUn.Checked;
                        // The explanation text is saved whatever button is checked, so text typed
                        // while another option is chosen is still stored.
                        nihssRecord.MALAmputationExplanation = txtMotorArmLeft.Text;

                        nihssRecord.MARNoDrift = radMotorArmRight0.Checked;
                        nihssRecord.MARDrift = radMotorArmRight1.Checked;
                        nihssRecord.MARSomeGravityEffort = radMotorArmRight2.Checked;
                        nihssRecord.MARNoGravityEffort = radMotorArmRight3.Checked;
                        nihssRecord.MARNoMovement = radMotorArmRight4.Checked;
                        nihssRecord.MARAmputation = radMotorArmRightUn.Checked;
                        nihssRecord.MARAmputationExplanation = txtMotorArmRight.Text;

                        nihssRecord.MLLNoDrift = radMotorLegLeft0.Checked;
                        nihssRecord.MLLDrift = radMotorLegLeft1.Checked;
                        nihssRecord.MLLSomeGravityEffort = radMotorLegLeft2.Checked;
                        nihssRecord.MLLNoGravityEffort = radMotorLegLeft3.Checked;
                        nihssRecord.MLLNoMovement = radMotorLegLeft4.Checked;
                        nihssRecord.MLLAmputation = radMotorLegLeftUn.Checked;
                        nihssRecord.MLLAmputationExplanation = txtMotorLegLeft.Text;

                        nihssRecord.MLRNoDrift = radMotorLegRight0.Checked;
                        nihssRecord.MLRDrift = radMotorLegRight1.Checked;
                        nihssRecord.MLRSomeGravityEffort = radMotorLegRight2.Checked;
                        nihssRecord.MLRNoGravityEffort = radMotorLegRight3.Checked;
                        nihssRecord.MLRNoMovement = radMotorLegRight4.Checked;
                        nihssRecord.MLRAmputation = radMotorLegRightUn.Checked;
                        nihssRecord.MLRAmputationExplanation = txtMotorLegRight.Text;

                        nihssRecord.LimbAtaxiaAbsent = radLimbAtaxia0.Checked;
                        nihssRecord.LimbAtaxiaOneLimb = radLimbAtaxia1.Checked;
                        nihssRecord.LimbAtaxiaTwoLimbs = radLimbAtaxia2.Checked;
                        nihssRecord.LimbAtaxiaAmputation = radLimbAtaxiaUn.Checked;
                        nihssRecord.LimbAtaxiaAmputationExplanation = txtAtaxia.Text;

                        nihssRecord.SensoryNormal = radSensory0.Checked;
                        nihssRecord.SensoryMildToModerateLoss = radSensory1.Checked;
                        nihssRecord.SensoryTotalLoss = radSensory2.Checked;

                        nihssRecord.BestLanguageNoAphasia = radBestLanguage0.Checked;
                        nihssRecord.BestLanguageMildToModerateAphasia = radBestLanguage1.Checked;
                        nihssRecord.BestLanguageSevereAphasia = radBestLanguage2.Checked;
                        nihssRecord.BestLanguageMute = radBestLanguage3.Checked;

                        nihssRecord.DysarthriaNormal = radDysarthria0.Checked;
                        nihssRecord.DysarthriaMildToModerate = radDysarthria1.Checked;
                        nihssRecord.DysarthriaSevere = radDysarthria2.Checked;
                        nihssRecord.DysarthriaIntubated = radDysarthriaUn.Checked;
                        nihssRecord.DysarthriaIntubatedExplanation = txtDysarthria.Text;

                        nihssRecord.ExtAndInattentionNoAbnormality = radExtinction0.Checked;
                        nihssRecord.ExtAndInattentionVisualOthers = radExtinction1.Checked;
                        nihssRecord.ExtAndInattentionProfound = radExtinction2.Checked;

                        // All field changes, including a new row's insert, are committed together
                        // in one save.
                        uow.SaveChanges();
                    }
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Only the administered date is validated, and an empty date passes; radio groups are not
        /// required to have an answer.
        /// </summary>
        private bool FieldsAreValid()
        {
            int errorCount = 0;
            using (new UnitOfWorkScope())
            {
                //set up form input manager
                FormInputManager fm = FormInputManager.Instance;

                // validate date performed
                if (!String.IsNullOrEmpty(this.txtDateAdministered.Text))
                {
                    // Same host-page test as load(), so validation and display use the same
                    // format.
                    string dateFormat;
                    try
                    {
                        dateFormat = ((_default)this.Page).getDateFormat();
                    }
                    catch (Exception e)
                    {
                        dateFormat = this.hfDateFormat.Value;
                    }
                    // The text must match the page's date format, then a space, a two-digit
                    // 24-hour hour, a colon and two-digit minutes.
                    if (isDateError(this.txtDateAdministered.Text, dateFormat + " HH:mm"))
                    {
                        // The error is attached to the form field and also counted locally.
                        this.fldDateAdministered.ShowError("A valid date is required."); ++errorCount;
                    }
                }

                // Returns false only when the local count is positive and the form input manager
                // also reports errors; if the manager reports none, the method falls through to
                // true.
                if (errorCount > 0)
                {
                    if (fm.HasFormInputErrors)
                    {
                        fm.ShowFormInputErrors();
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Returns true when the text does not parse. Parsing uses the en-US culture and
        /// DateTimeStyles.None, so leading or trailing spaces or any deviation from the exact
        /// format count as an error.
        /// </summary>
        private bool isDateError(String date, String dateFormat)
        {
            DateTime dateScanner;
            if (DateTime.TryParseExact(date, dateFormat, new CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out dateScanner) == false)
                return true;
            else return false;
        }

        /// <summary>
        /// Picks the date format with an 'is' test instead of a caught cast, so unlike load() it
        /// never throws for a non-_default host. The parse result is ignored: on failure the value
        /// is DateTime.MinValue. SpecifyKind only marks the parsed wall-clock time as UTC and does
        /// no time-zone shift, so the stored value is the time as typed.
        /// </summary>
        private DateTime toUTC(String datetime)
        {
            DateTime dateScanner;
            DateTime.TryParseExact(datetime, (this.Page is _default ? ((_default)this.Page).getDateFormat() : this.hfDateFormat.Value) + " HH:mm", new CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out dateScanner);
            return DateTime.SpecifyKind(dateScanner, DateTimeKind.Utc);
        }
    }
}
