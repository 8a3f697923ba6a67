/*
 * Shows and edits the examination record tied to the page's current document. load copies the
 * matching row into editable controls and HTML-encoded labels, then sets panel visibility. submit
 * finds or creates that row, copies the controls into it and saves. Edit mode and the document
 * live on FormBasePage, and the host page's EditModeChanged event switches panels later.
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
    public partial class Examination1 : SOBaseUserControl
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
        /// Subscribes only when hosted by _default; under any other page the panels change only
        /// through load.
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
                    // With no matching row the controls keep whatever values they already had;
                    // with several rows, only the first is used.
                    Examination e = uow.DbContext.Examinations.Where(x => x.DocumentID == this.Document.DocumentID).FirstOrDefault();

                    if (e != null)
                    {
                        txtVSBP.Text = e.BP;
                        // Label text is rendered without encoding, so stored text is HTML-encoded
                        // for the read view.
                        lblVSBP.Text = HttpUtility.HtmlEncode(e.BP);
                        txtVSPulse.Text = e.Pulse;
                        lblVSPulse.Text = HttpUtility.HtmlEncode(e.Pulse);
                        txtVSTemp.Text = e.Temperature;
                        lblVSTemp.Text = HttpUtility.HtmlEncode(e.Temperature);
                        txtONF.Text = e.OtherNeuroFindings;
                        lblONF.Text = HttpUtility.HtmlEncode(e.OtherNeuroFindings);

                        rbCENormal.Checked = e.CardiacExamNormal;
                        rbCEAbnormal.Checked = !e.CardiacExamNormal;
                        // The radios are set as a pair, so one is always checked. For example,
                        // CardiacExamNormal false checks rbCEAbnormal and the label shows its
                        // text.
                        lblCardiacExam.Text = rbCENormal.Checked ? rbCENormal.Text : rbCEAbnormal.Checked ? rbCEAbnormal.Text : "";
                        txtCEExplain.Text = e.CardiacExam;
                        lblCardiacExamInfo.Text = HttpUtility.HtmlEncode(e.CardiacExam);

                        rbRBTPresent.Checked = e.RecentBruisTraumaPresent;
                        rbRBTAbsent.Checked = !e.RecentBruisTraumaPresent;
                        lblRBT.Text = rbRBTPresent.Checked ? rbRBTPresent.Text : rbRBTAbsent.Checked ? rbRBTAbsent.Text : "";

                        txtORF.Text = e.OtherRelFindings;
                        lblORF.Text = HttpUtility.HtmlEncode(e.OtherRelFindings);
                    }
                }
            }
            // Runs even when nothing was loaded, so panel visibility always matches the current
            // mode after load.
            EditModeChanged(new object(), new EventArgs());
        }

        public bool submit()
        {
            using (UnitOfWorkScope uow = new UnitOfWorkScope())
            {
                Examination examination = null;
                if (Document != null)
                {
                    // Find-or-create: the first submit for a document inserts a row, and later
                    // submits update that same row.
                    examination = uow.DbContext.Examinations.Where(e => e.DocumentID == this.Document.DocumentID).FirstOrDefault();
                    if (examination == null)
                    {
                        examination = uow.DbContext.Create<Examination>();
                        examination.DocumentID = Document.DocumentID;

                        uow.DbContext.Add(examination);
                    }
                    examination.BP = txtVSBP.Text;
                    examination.Pulse = txtVSPulse.Text;
                    examination.Temperature = txtVSTemp.Text;
                    examination.OtherNeuroFindings = txtONF.Text;
                    // Only the Normal choice is stored, so a form with neither radio checked
                    // reloads as Abnormal.
                    examination.CardiacExamNormal = rbCENormal.Checked;
                    examination.CardiacExam = txtCEExplain.Text;
                    examination.RecentBruisTraumaPresent = rbRBTPresent.Checked;
                    examination.OtherRelFindings = txtORF.Text;

                    uow.SaveChanges();
                }
            }
            // Returns true whether or not a document was present and anything was saved.
            return true;
        }
    }
}
