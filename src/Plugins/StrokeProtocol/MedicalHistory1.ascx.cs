/*
 * Shows and edits the stroke medical history of one document as a user control. load copies the
 * MedicalHisotry row whose DocumentID matches the current Document into edit controls and into
 * read-only labels. submit copies the edit controls back into that row, inserting the row when it
 * is missing. Which of pnlEdit and pnlRead is visible follows the page's edit mode: load sets it
 * once at its end, and Page_Load subscribes to the _default page's EditModeChanged event so that
 * later switches update it. The document and the edit mode are read through FormBasePage, so they
 * must be set before load or submit runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Data.Entity;
using System.Web.UI;
using System.Web.UI.WebControls;

using SecondOpinion;

namespace StrokeProtocol
{
    public partial class MedicalHistory1 : SOBaseUserControl
    {
        /// <summary>
        /// Read on each use rather than stored, so the panels always follow the page's current
        /// mode.
        /// </summary>
        private bool InEditMode { get { return FormBasePage.InEditMode; } }
        /// <summary>
        /// Forwards to FormBasePage, so this control and the page share one Document; both load and
        /// submit read its DocumentID.
        /// </summary>
        private SecondOpinion.Document Document {
            get { return FormBasePage.Document; }
            set { FormBasePage.Document = value; }
        }

        /// <summary>
        /// The subscription is made only when the host page is _default; on any other page the
        /// panels change only when load calls EditModeChanged directly.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Instantiate an event handler to occur when the Edit Mode changes
            if (this.Page is _default)
                ((_default)this.Page).EditModeChanged += new EventHandler(EditModeChanged);
        }

        protected void EditModeChanged(object sender, EventArgs e)
        {
            // Ignores sender and event arguments, which lets load call it with placeholder values.
            changeViewPanels();
        }

        /// <summary>
        /// Exactly one of the two panels is visible at any time.
        /// </summary>
        private void changeViewPanels()
        {
            pnlEdit.Visible = InEditMode;
            pnlRead.Visible = !InEditMode;
        }

        //Makes a nice string of the selected checkboxes in a comma-separated list
        private string buildLabelForCheckBoxes(List<CheckBox> checkBoxes)
        {
            // Joins the Text of the checked boxes, in list order, each followed by ", ", then
            // trims the tail. For example, with only boxes whose texts are A and C checked, the
            // builder holds "A, C, ", TrimEnd(' ') gives "A, C," and TrimEnd(',') gives "A, C".
            // With nothing checked the result is "".
            StringBuilder bldr = new StringBuilder();
            foreach (CheckBox chk in checkBoxes)
            {
                if (chk.Checked)
                    bldr.Append(chk.Text + ", ");
            }
            // Trailing spaces are trimmed first and then trailing commas, so a box text that
            // itself ends in a space or comma loses those characters when it comes last.
            return bldr.ToString().TrimEnd(' ').TrimEnd(',');
        }

        //Loads data into the web form.
        public void load()
        {
            // With no Document, or no stored row for it, the controls keep their current values;
            // only the panel visibility is still set at the end.
            using (var uow = new UnitOfWorkScope())
            {
                if (Document != null)
                {
                    //Get MedicalHistory object from database.  
                    MedicalHisotry medicalHistory = uow.DbContext.MedicalHisotries.Where(e => e.DocumentID == Document.DocumentID).FirstOrDefault();
                    // Each text field is copied raw into its text box but HTML-encoded into its
                    // label, because the label shows it as page markup.
                    if (medicalHistory != null)  //If found
                    {
                        //Chief complaint
                        txtChiefComplaint.Text = medicalHistory.ChiefComplaint;
                        lblChiefComplaint.Text = HttpUtility.HtmlEncode(medicalHistory.ChiefComplaint);

                        //Transient ischemic attacks and cerebrovascular accidents
                        chkAphasia.Checked = medicalHistory.Aphasia;
                        chkDysarthria.Checked = medicalHistory.Dysarthria;
                        chkNeglectExtinction.Checked = medicalHistory.NeglectExtinction;
                        chkCogChanges.Checked = medicalHistory.CognitiveChanges;
                        // Each checkbox group's label is built after all of that group's boxes are
                        // set, so it lists exactly the stored true flags.
                        lblCognition.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkAphasia, chkDysarthria, chkNeglectExtinction, chkCogChanges });

                        //Weakness
                        chkArm.Checked = medicalHistory.WeakArm;
                        chkFace.Checked = medicalHistory.WeakFace;
                        chkLeg.Checked = medicalHistory.WeakLeg;
                        lblWeakness.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkArm, chkFace, chkLeg });

                        //Loss of sensation
                        chkHemibody.Checked = medicalHistory.SenseLossHemibody;
                        chkPartial.Checked = medicalHistory.SenseLossPartial;
                        lblSensoryLoss.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkHemibody, chkPartial });

                        //Loss of vision
                        chkMonocular.Checked = medicalHistory.VisualLossMonocular;
                        chkBinocular.Checked = medicalHistory.VisualLossBinocular;
                        lblVisualLoss.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkMonocular, chkBinocular });

                        //Side of symptoms
                        chkRight.Checked = medicalHistory.SideOfSymptRight;
                        chkLeft.Checked = medicalHistory.SideOfSymptLeft;
                        chkNA.Checked = medicalHistory.SideOfSymptNA;
                        lblSideOfSymptoms.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkRight, chkLeft, chkNA });

                        //Antiplatelet
                        chkASA.Checked = medicalHistory.AntiplateletASA;
                        chkClopidogrel.Checked = medicalHistory.AntiplateletClopidogrel;
                        chkDipyridamole.Checked = medicalHistory.AntiplateletDipyridamole;
                        chkAntiplateletOther.Checked = medicalHistory.AntiplateletOther;
                        lblMedAntiplatelet.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkASA, chkClopidogrel, chkDipyridamole, chkAntiplateletOther });

                        //Anticoagulant
                        chkWarfarin.Checked = medicalHistory.AnticoagulantWarfarin;
                        chkLMWH.Checked = medicalHistory.AnticoagulantLMWH;
                        chkDabigatran.Checked = medicalHistory.AnticoagulantDabigatran;
                        chkRivaroxaban.Checked = medicalHistory.AnticoagulantRivaroxaban;
                        chkApixaban.Checked = medicalHistory.AnticoagulantApixaban;
                        chkAnticoagulantOther.Checked = medicalHistory.AnticoagulantOther;
                        lblMedAnticoagulant.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkWarfarin, chkLMWH, chkDabigatran, chkRivaroxaban, chkApixaban, chkAnticoagulantOther });

                        //Antihypertensive meds
                        txtMedAntihypertensive.Text = medicalHistory.Antihypertensive;
                        lblMedAntihypertensive.Text = HttpUtility.HtmlEncode(medicalHistory.Antihypertensive);

                        //Statins and other cholesterol-lowering meds
                        txtMedStatinCholest.Text = medicalHistory.StaticCholest;
                        lblMedStaticCholest.Text = HttpUtility.HtmlEncode(medicalHistory.StaticCholest);

                        //Antidiabetic meds
                        txtMedAntidiabetic.Text = medicalHistory.Antidiabetic;
                        lblMedAntidiabetic.Text = HttpUtility.HtmlEncode(medicalHistory.Antidiabetic);

                        //Estrogen or oral contraceptive hormones
                        chkMedOCPHormoneYes.Checked = medicalHistory.OCPHormoneReplacement;
                        // The Yes and No boxes are set as opposites from one stored bool, so after
                        // a load exactly one of them is checked and the label reads Yes or No.
                        chkMedOCPHormoneNo.Checked = !medicalHistory.OCPHormoneReplacement;
                        lblMedOCPHormone.Text = chkMedOCPHormoneYes.Checked ? "Yes" : (chkMedOCPHormoneNo.Checked ? "No" : "");

                        //Allergies
                        txtMedAllergies.Text = medicalHistory.Allergies;
                        lblMedAllergies.Text = HttpUtility.HtmlEncode(medicalHistory.Allergies);

                        //Other
                        txtMedOtherOther.Text = medicalHistory.OtherMeds;
                        lblMedOther.Text = HttpUtility.HtmlEncode(medicalHistory.OtherMeds);

                        //Vascular risk factors
                        chkPastStroke.Checked = medicalHistory.VascRskFactPastStroke;
                        chkPastMI.Checked = medicalHistory.VascRskFactPastMICoronDis;
                        chkHTN.Checked = medicalHistory.VascRskFactHTN;
                        chkDyslipidemia.Checked = medicalHistory.VascRskFactDyslipidemia;
                        chkDiabetes.Checked = medicalHistory.VascRskFactDiabetes;
                        chkSmoking.Checked = medicalHistory.VascRskFactSmoking;
                        chkAF.Checked = medicalHistory.VascRskFactAtrialFib;
                        chkVHD.Checked = medicalHistory.VascRskFactValvHrtDis;
                        chkPVD.Checked = medicalHistory.VascRskFactPeriphVascDis;
                        chkRNT.Checked = medicalHistory.VascRskFactRecNeckTraum;
                        chkCOHU.Checked = medicalHistory.VascRskFactCurOCPHormone;
                        chkMWA.Checked = medicalHistory.VascRskFactMigraineWithAura;
                        // The twelve vascular risk factor boxes are summarised into a single comma
                        // list, in the order given here.
                        lblVRF.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkPastStroke, chkPastMI, chkHTN, chkDyslipidemia, chkDiabetes, chkSmoking, chkAF, chkVHD, chkPVD, chkRNT, chkCOHU, chkMWA });

                        //Potentially confusing history
                        chkPotConfSeizureHistory.Checked = medicalHistory.PotConfSeizureHistory;
                        chkPotConfMigrainWithProSimAura.Checked = medicalHistory.PotConfMigrainWithProSimAura;
                        chkPotConfPrevSympoBrainLesion.Checked = medicalHistory.PotConfPrevSympoBrainLesion;
                        chkPotConfHistSimPsychogenSympt.Checked = medicalHistory.PotConfHistSimPsychogenSympt;
                        lblPC.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkPotConfSeizureHistory, chkPotConfMigrainWithProSimAura, chkPotConfPrevSympoBrainLesion, chkPotConfHistSimPsychogenSympt });

                        //Other history
                        txtOH.Text = medicalHistory.OtherHistory;
                        lblOH.Text = HttpUtility.HtmlEncode(medicalHistory.OtherHistory);
                    }
                }
            }

            //Initiate the Edit Mode
            EditModeChanged(new object(), new EventArgs());
        }

        //Saves data from the web form to the database.
        public bool submit()
        {
            // Read before anything else, so Document must already be set on the page or this line
            // throws.
            var documentID = Document.DocumentID;
            using (var uow = new UnitOfWorkScope())
            {
                MedicalHisotry medicalHistory = null;

                // A DocumentID of zero or less writes nothing, yet the method still returns true.
                if (documentID > 0)
                {
                    //Find existing record
                    medicalHistory = uow.DbContext.MedicalHisotries.Where(e => e.DocumentID == documentID).FirstOrDefault();
                    // Lazily creates the row on first save for this document; it is added to the
                    // context before its fields are filled, and the single SaveChanges below
                    // stores both the insert and the values.
                    if (medicalHistory == null)  //Create new record
                    {
                        medicalHistory = uow.DbContext.Create<MedicalHisotry>();
                        medicalHistory.DocumentID = documentID;
                        uow.DbContext.Add(medicalHistory);
                    }

                    //Medical history
                    medicalHistory.ChiefComplaint = txtChiefComplaint.Text;
                    // Every field is overwritten from the form, so unchecked boxes and empty text
                    // boxes clear any previously stored values.
                    medicalHistory.Aphasia = chkAphasia.Checked;
                    medicalHistory.Dysarthria = chkDysarthria.Checked;
                    medicalHistory.NeglectExtinction = chkNeglectExtinction.Checked;
                    medicalHistory.CognitiveChanges = chkCogChanges.Checked;
                    medicalHistory.WeakArm = chkArm.Checked;
                    medicalHistory.WeakFace = chkFace.Checked;
                    medicalHistory.WeakLeg = chkLeg.Checked;
                    medicalHistory.SenseLossHemibody = chkHemibody.Checked;
                    medicalHistory.SenseLossPartial = chkPartial.Checked;
                    medicalHistory.VisualLossMonocular = chkMonocular.Checked;
                    medicalHistory.VisualLossBinocular = chkBinocular.Checked;
                    medicalHistory.SideOfSymptRight = chkRight.Checked;
                    medicalHistory.SideOfSymptLeft = chkLeft.Checked;
                    medicalHistory.SideOfSymptNA = chkNA.Checked;
                    medicalHistory.AntiplateletASA = chkASA.Checked;
                    medicalHistory.AntiplateletClopidogrel = chkClopidogrel.Checked;
                    medicalHistory.AntiplateletDipyridamole = chkDipyridamole.Checked;
                    medicalHistory.AntiplateletOther = chkAntiplateletOther.Checked;
                    medicalHistory.AnticoagulantWarfarin = chkWarfarin.Checked;
                    medicalHistory.AnticoagulantLMWH = chkLMWH.Checked;
                    medicalHistory.AnticoagulantDabigatran = chkDabigatran.Checked;
                    medicalHistory.AnticoagulantRivaroxaban = chkRivaroxaban.Checked;
                    medicalHistory.AnticoagulantApixaban = chkApixaban.Checked;
                    medicalHistory.AnticoagulantOther = chkAnticoagulantOther.Checked;
                    medicalHistory.Antihypertensive = txtMedAntihypertensive.Text;
                    medicalHistory.StaticCholest = txtMedStatinCholest.Text;
                    medicalHistory.Antidiabetic = txtMedAntidiabetic.Text;
                    // Only the Yes box is stored; if neither Yes nor No is checked, false is
                    // saved, and the next load shows No.
                    medicalHistory.OCPHormoneReplacement = chkMedOCPHormoneYes.Checked;
                    medicalHistory.Allergies = txtMedAllergies.Text;
                    medicalHistory.OtherMeds = txtMedOtherOther.Text;
                    medicalHistory.VascRskFactPastStroke = chkPastStroke.Checked;
                    medicalHistory.VascRskFactPastMICoronDis = chkPastMI.Checked;
                    medicalHistory.VascRskFactHTN = chkHTN.Checked;
                    medicalHistory.VascRskFactDyslipidemia = chkDyslipidemia.Checked;
                    medicalHistory.VascRskFactDiabetes = chkDiabetes.Checked;
                    medicalHistory.VascRskFactSmoking = chkSmoking.Checked;
                    medicalHistory.VascRskFactAtrialFib = chkAF.Checked;
                    medicalHistory.VascRskFactValvHrtDis = chkVHD.Checked;
                    medicalHistory.VascRskFactPeriphVascDis = chkPVD.Checked;
                    medicalHistory.VascRskFactRecNeckTraum = chkRNT.Checked;
                    medicalHistory.VascRskFactCurOCPHormone = chkCOHU.Checked;
                    medicalHistory.VascRskFactMigraineWithAura = chkMWA.Checked;
                    medicalHistory.PotConfSeizureHistory = chkPotConfSeizureHistory.Checked;
                    medicalHistory.PotConfMigrainWithProSimAura = chkPotConfMigrainWithProSimAura.Checked;
                    medicalHistory.PotConfPrevSympoBrainLesion = chkPotConfPrevSympoBrainLesion.Checked;
                    medicalHistory.PotConfHistSimPsychogenSympt = chkPotConfHistSimPsychogenSympt.Checked;
                    medicalHistory.OtherHistory = txtOH.Text;

                    // One save covers the optional insert and all field updates for this document.
                    uow.SaveChanges();
                }
            }
            // Returns true on every path that does not throw, including when nothing was saved.
            return true;
        }
    }
}
