/*
 * Shows and edits the lab and investigation record tied to the page's current document. load
 * copies the row matching the document's ID into text boxes and radio groups for editing and into
 * HTML-encoded labels for reading, then sets panel visibility. submit finds or creates the row,
 * writes every control value back and saves. Edit mode and the document come from FormBasePage,
 * and the _default host page's EditModeChanged event flips the panels afterwards.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SecondOpinion;
using MediaFuture.Web.FormInput;

namespace StrokeProtocol
{
    public partial class LabsAndInvestigations1 : SOBaseUserControl
    {
        private bool InEditMode
        {
            get { return FormBasePage.InEditMode; }
        }

        private Document Document
        {
            get { return FormBasePage.Document; }
            set { FormBasePage.Document = value; }
        }

        /// <summary>
        /// Only a _default host raises EditModeChanged to this control; elsewhere the panels are
        /// set only by load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page is _default)
                ((_default)Page).EditModeChanged += new EventHandler(EditModeChanged);
        }

        protected void EditModeChanged(object sender, EventArgs e)
        {
            changeViewPanels();
        }

        private void changeViewPanels()
        {
            pnlEdit.Visible = InEditMode;
            pnlRead.Visible = !InEditMode;
        }

        public void load()
        {
            using (UnitOfWorkScope uow = new UnitOfWorkScope())
            {
                if (Document != null)
                {
                    // If no row exists, every control stays as it was; if several rows match, only
                    // the first is read.
                    LabsAndInvestigation lai = uow.DbContext.LabsAndInvestigations.Where(e => e.DocumentID == this.Document.DocumentID).FirstOrDefault();

                    if (lai != null)
                    {
                        txtLAIGlucose.Text = lai.Glucose;
                        // Encoding protects the read-only labels, which render text as HTML; text
                        // boxes take the raw value.
                        lblLAIGlucose.Text = HttpUtility.HtmlEncode(lai.Glucose);
                        txtLAIHemoglobin.Text = lai.Hemoglobin;
                        lblLAIHemoglobin.Text = HttpUtility.HtmlEncode(lai.Hemoglobin);
                        txtLAIPlatelets.Text = lai.Platelets;
                        lblLAIPlatelets.Text = HttpUtility.HtmlEncode(lai.Platelets);
                        txtLAIINR.Text = lai.INR;
                        lblLAIINR.Text = HttpUtility.HtmlEncode(lai.INR);
                        txtLAIPTT.Text = lai.PTT;
                        lblLAIPTT.Text = HttpUtility.HtmlEncode(lai.PTT);
                        txtLAIWBC.Text = lai.WBC;
                        lblLAIWBC.Text = HttpUtility.HtmlEncode(lai.WBC);
                        txtLAICreatinine.Text = lai.Creatinine;
                        lblLAICreatinine.Text = HttpUtility.HtmlEncode(lai.Creatinine);
                        txtLAIOther.Text = lai.Other;
                        lblLAIOther.Text = HttpUtility.HtmlEncode(lai.Other);

                        // Each ECG radio is restored from its own stored flag, so the group shows
                        // whichever flags were saved true.
                        rbLAIECGNSR.Checked = lai.ECGNormal;
                        rbLAIECGAFib.Checked = lai.ECGAtrialFibrillation;
                        rbLAIECGAFlut.Checked = lai.ECGAtrialFlutter;
                        rbLAIECGIC.Checked = lai.ECGIschemicChanges;
                        rbLAIECGOther.Checked = lai.ECGOther;

                        // The label shows the first checked option in this fixed order. For
                        // example, with both ECGNormal and ECGAtrialFibrillation true it shows
                        // rbLAIECGNSR's text, and with none true the label text is left unchanged.
                        if (rbLAIECGNSR.Checked) { lblLAIECG.Text = rbLAIECGNSR.Text; }
                        else if (rbLAIECGAFib.Checked) { lblLAIECG.Text = rbLAIECGAFib.Text; }
                        else if (rbLAIECGAFlut.Checked) { lblLAIECG.Text = rbLAIECGAFlut.Text; }
                        else if (rbLAIECGIC.Checked) { lblLAIECG.Text = rbLAIECGIC.Text; }
                        else if (rbLAIECGOther.Checked) { lblLAIECG.Text = rbLAIECGOther.Text; }

                        txtLAIECGAddInfo.Text = lai.ECGAddInfo;
                        lblLAIECGInfo.Text = HttpUtility.HtmlEncode(lai.ECGAddInfo);

                        rbLAICTScanEarly.Checked = lai.CTScanEarly;
                        rbLAICTSCanHemorrhage.Checked = lai.CTScanHemorrhage;
                        rbLAICTScanHyper.Checked = lai.CTScanHyperdense;
                        rbLAICTScanOld.Checked = lai.CTScanOldRemoteIschemia;
                        rbLAICTScanOther.Checked = lai.CTScanOther;

                        // The same first-match rule applies to the CT scan label, in the order
                        // early, hemorrhage, hyperdense, old, other.
                        if (rbLAICTScanEarly.Checked) { lblLAICTScan.Text = rbLAICTScanEarly.Text; }
                        else if (rbLAICTSCanHemorrhage.Checked) { lblLAICTScan.Text = rbLAICTSCanHemorrhage.Text; }
                        else if (rbLAICTScanHyper.Checked) { lblLAICTScan.Text = rbLAICTScanHyper.Text; }
                        else if (rbLAICTScanOld.Checked) { lblLAICTScan.Text = rbLAICTScanOld.Text; }
                        else if (rbLAICTScanOther.Checked) { lblLAICTScan.Text = rbLAICTScanOther.Text; }

                        txtLAICTScanAddInfo.Text = lai.CTScanAddInfo;
                        lblLAICTScanInfo.Text = HttpUtility.HtmlEncode(lai.CTScanAddInfo);
                    }
                }
            }
            // Panel visibility is reset even when no document or row was found.
            EditModeChanged(new object(), new EventArgs());
        }

        /// <summary>
        /// Always returns true; without a document nothing is written.
        /// </summary>
        public bool submit()
        {
            using (UnitOfWorkScope uow = new UnitOfWorkScope())
            {
                LabsAndInvestigation lai = null;
                if (Document != null)
                {
                    // Find-or-create: the first submit for a document inserts a row, and later
                    // submits update that same row.
                    lai = uow.DbContext.LabsAndInvestigations.Where(e => e.DocumentID == this.Document.DocumentID).FirstOrDefault();
                    if (lai == null)
                    {
                        // Created through the context and added before the fields are set, so
                        // SaveChanges inserts it with all the values assigned below.
                        lai = uow.DbContext.Create<LabsAndInvestigation>();
                        lai.DocumentID = Document.DocumentID;

                        uow.DbContext.Add(lai);
                    }

                    lai.Glucose = txtLAIGlucose.Text;
                    lai.Hemoglobin = txtLAIHemoglobin.Text;
                    lai.Platelets = txtLAIPlatelets.Text;
                    lai.INR = txtLAIINR.Text;
                    lai.PTT = txtLAIPTT.Text;
                    lai.WBC = txtLAIWBC.Text;
                    lai.Creatinine = txtLAICreatinine.Text;
                    lai.Other = txtLAIOther.Text;

                    // Each radio's checked state goes to its own column, mirroring how load
                    // restores them one by one.
                    lai.ECGNormal = rbLAIECGNSR.Checked;
                    lai.ECGAtrialFibrillation = rbLAIECGAFib.Checked;
                    lai.ECGAtrialFlutter = rbLAIECGAFlut.Checked;
                    lai.ECGIschemicChanges = rbLAIECGIC.Checked;
                    lai.ECGOther = rbLAIECGOther.Checked;

                    lai.ECGAddInfo = txtLAIECGAddInfo.Text;

                    lai.CTScanEarly = rbLAICTScanEarly.Checked;
                    lai.CTScanHemorrhage = rbLAICTSCanHemorrhage.Checked;
                    lai.CTScanHyperdense = rbLAICTScanHyper.Checked;
                    lai.CTScanOldRemoteIschemia = rbLAICTScanOld.Checked;
                    lai.CTScanOther = rbLAICTScanOther.Checked;

                    lai.CTScanAddInfo = txtLAICTScanAddInfo.Text;

                    // One SaveChanges commits the insert or all field updates together inside the
                    // unit-of-work scope.
                    uow.SaveChanges();
                }
            }
            return true;
        }
    }
}
