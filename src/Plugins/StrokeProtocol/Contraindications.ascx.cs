/*
 * Code-behind for a user control that shows and edits the contraindication checklist kept for the
 * hosting page's current document. load reads the document's Contraindication row into sixteen
 * checkboxes and a text box, builds the read-only summary labels from those controls, and then
 * shows the panel that matches the current mode. submit writes the control values back and creates
 * the row on the first save. The edit mode and the document both come from FormBasePage, and the
 * page's EditModeChanged event keeps the read and edit panels in step after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SecondOpinion;

namespace StrokeProtocol
{
    public partial class Contraindications1 : SOBaseUserControl
    {
        /// <summary>
        /// Read from FormBasePage on every access, so switching panels always reflects the page's
        /// current state.
        /// </summary>
        private bool InEditMode
        {
            get { return base.FormBasePage.InEditMode; }
        }
        /// <summary>
        /// Shared with the hosting page, and the setter replaces the page's document.
        /// </summary>
        private Document Document
        {
            get { return base.FormBasePage.Document; }
            set { base.FormBasePage.Document = value; }
        }

        /// <summary>
        /// Only a _default host raises EditModeChanged; under any other page the panels are set
        /// only when load runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // hook up our handler for the edit mode changed
            if (this.Page is _default)
                ((_default)this.Page).EditModeChanged += new EventHandler(EditModeChanged);
        }

        protected void EditModeChanged(object sender, EventArgs e)
        {
            changeViewPanels();
        }

        private void changeViewPanels()
        {
            // show our edit panel if we are in edit mode, and our read panel otherwise
            pnlEdit.Visible = InEditMode;
            pnlRead.Visible = !InEditMode;
        }


        /// <summary>
        /// Joins the Text of the checked boxes in list order with ', ' and then trims the trailing
        /// separator. Checked 'A' and 'C' give 'A, C, ', then 'A, C,' and finally 'A, C'; with no
        /// box checked the result is an empty string.
        /// </summary>
        private string buildLabelForCheckBoxes(List<CheckBox> checkBoxes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (CheckBox chk in checkBoxes)
            {
                if (chk.Checked == true)
                {
                    sb.Append(chk.Text + ", ");
                }
            }
            return sb.ToString().TrimEnd(' ').TrimEnd(',');
        }

        #region HRInfo Member Methods

        /// <summary>
        /// Fills the controls from the first Contraindication row whose DocumentID matches. When
        /// there is no document or no row, the controls keep their current values.
        /// </summary>
        public void load()
        {
            using (UnitOfWorkScope scope = new UnitOfWorkScope())
            {
                if (Document != null)
                {
                    var contraindication = scope.DbContext.Contraindications.Where(m => m.DocumentID == Document.DocumentID).FirstOrDefault();

                    if (contraindication != null)
                    {
                        chkICHOnPlainCT.Checked = contraindication.ICHOnPlainCT;
                        chkSAHOnPlainCT.Checked = contraindication.SAHOnPlainCT;
                        chkBloodPressure.Checked = contraindication.BloodPressure;
                        chkPlatelets.Checked = contraindication.Platelets;
                        chkINR.Checked = contraindication.INR;
                        chkNovelAnticoagulant.Checked = contraindication.NovelAnticoagulant;
                        chkHistICHWithHighRiskRecurrance.Checked = contraindication.HistICHWithHighRiskRecurrance;
                        chkConfirmedStrokeWithin3Months.Checked = contraindication.ConfirmedStrokeWithin3Months;
                        chkActiveInternalBleedingOrDisorder.Checked = contraindication.ActiveInternalBleedingOrDisorder;
                        chkIntracranOrVascWithHist.Checked = contraindication.IntracranOrVascWithHist;

                        // Built only after the ten boxes above are set, so the summary matches the
                        // loaded values; building it earlier would summarise stale states.
                        lblContraindications.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkICHOnPlainCT, chkSAHOnPlainCT, chkBloodPressure, chkPlatelets, chkINR, chkNovelAnticoagulant, chkHistICHWithHighRiskRecurrance, chkConfirmedStrokeWithin3Months, chkActiveInternalBleedingOrDisorder, chkIntracranOrVascWithHist });

                        chkIntracranOrVascWithoutHist.Checked = contraindication.IntracranOrVascWithoutHist;
                        chkMajorSurgery.Checked = contraindication.MajorSurgery;
                        chkMajorGIOrGU.Checked = contraindication.MajorGIOrGU;
                        chkAPericarditisSABactEndocarditis.Checked = contraindication.APericarditisSABactEndocarditis;
                        chkPregnancy.Checked = contraindication.Pregnancy;
                        chkMinorDeficits.Checked = contraindication.MinorDeficits;
                        // The second summary covers the remaining six flags and is kept apart from
                        // the first label.
                        lblRelContra.Text = buildLabelForCheckBoxes(new List<CheckBox>() { chkIntracranOrVascWithoutHist, chkMajorSurgery, chkMajorGIOrGU, chkAPericarditisSABactEndocarditis, chkPregnancy, chkMinorDeficits });

                        txtCTTOther.Text = contraindication.Other;
                        // The text box gets the raw text for editing, while the read label gets it
                        // HTML-encoded because a Label renders its Text as markup.
                        lblOtherContra.Text = HttpUtility.HtmlEncode(contraindication.Other);
                    }
                }

            }
            // Runs in every case, even when no record was found, so the read or edit panel is
            // shown to match the current mode.
            this.EditModeChanged(new Object(), new EventArgs());

        }

        /// <summary>
        /// Saves the control values to the document's row, adding a new row tied to the document's
        /// ID when none exists yet. It returns true every time, even when there is no document and
        /// nothing is written.
        /// </summary>
        public bool submit()
        {
            Contraindication contraindication;
            using (UnitOfWorkScope scope = new UnitOfWorkScope())
            {
                contraindication = null;
                if (Document != null)
                {
                    contraindication = scope.DbContext.Contraindications.Where(m => m.DocumentID == Document.DocumentID).FirstOrDefault();
                    if (contraindication == null)
                    {
                        // Created through the context and then added, so SaveChanges inserts it;
                        // an existing row is updated in place instead.
                        contraindication = scope.DbContext.Create<Contraindication>();
                        contraindication.DocumentID = Document.DocumentID;
                        scope.DbContext.Add<Contraindication>(contraindication);
                    }
                    contraindication.ICHOnPlainCT = chkICHOnPlainCT.Checked;
                    contraindication.SAHOnPlainCT = chkSAHOnPlainCT.Checked;
                    contraindication.BloodPressure = chkBloodPressure.Checked;
                    contraindication.Platelets = chkPlatelets.Checked;
                    contraindication.INR = chkINR.Checked;
                    contraindication.NovelAnticoagulant = chkNovelAnticoagulant.Checked;
                    contraindication.HistICHWithHighRiskRecurrance = chkHistICHWithHighRiskRecurrance.Checked;
                    contraindication.ConfirmedStrokeWithin3Months = chkConfirmedStrokeWithin3Months.Checked;
                    contraindication.ActiveInternalBleedingOrDisorder = chkActiveInternalBleedingOrDisorder.Checked;
                    contraindication.IntracranOrVascWithHist = chkIntracranOrVascWithHist.Checked;
                    contraindication.IntracranOrVascWithoutHist = chkIntracranOrVascWithoutHist.Checked;
                    contraindication.MajorSurgery = chkMajorSurgery.Checked;
                    contraindication.MajorGIOrGU = chkMajorGIOrGU.Checked;
                    contraindication.APericarditisSABactEndocarditis = chkAPericarditisSABactEndocarditis.Checked;
                    contraindication.Pregnancy = chkPregnancy.Checked;
                    contraindication.MinorDeficits = chkMinorDeficits.Checked;
                    contraindication.Other = txtCTTOther.Text;
                    // Stores the insert or update of all sixteen flags and the Other text in one
                    // save.
                    scope.SaveChanges();
                }
            }
            return true;
        }
        #endregion

    }
}
