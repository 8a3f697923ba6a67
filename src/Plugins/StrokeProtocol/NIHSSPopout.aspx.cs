/*
 * Code-behind for a popup page that hosts the NIHSSC control. OpenObject and CreateObject are
 * base-page overrides. OpenObject loads an existing document, and CreateObject looks up a patient
 * or referral parent; both then call load on the control. Submitting saves through the control and
 * then closes the popup through the opener window's Popout object.
 */
using System;
using SecondOpinion;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace StrokeProtocol
{
    public partial class NIHSSPopout : SOFormBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Edit mode and the hidden flag are set before ProcessRequest on every load, postbacks
            // included, so the control always renders editable.
            InEditMode = true;
            hidIsEditing.Value = "True";
            ProcessRequest();
        }

        protected override void OpenObject(int objectID)
        {
            using (var unitOfWork = new SecondOpinion.UnitOfWorkScope())
            {
                // FirstOrDefault returns null for an unknown ID, which becomes an HTTP 404 here.
                Document = unitOfWork.DbContext.Documents.Where(d => d.DocumentID == objectID).FirstOrDefault();
                if (Document == null) throw new HttpException(404, "Document " + objectID + " was not found.");
                Patient = Document.Patient;
                Referral = Document.Referral;
                ((HiddenField)NIHSSC.FindControl("hfDateFormat")).Value = Document.Patient.Site.DateFormat ?? "MM/dd/yyyy";
            }

            InEditMode = true;
            // Runs after the unit of work is disposed, using the Document, Patient and Referral
            // already assigned.
            NIHSSC.load();
        }

        protected override void CreateObject(IDType parentIDType, int parentID)
        {
            InEditMode = true;
            using (var unitOfWork = new SecondOpinion.UnitOfWorkScope())
            {
                // Only Patient and Referral parents are handled; any other ID type sets neither
                // before load runs.
                switch (parentIDType)
                {
                    case IDType.Patient:
                        Patient = unitOfWork.DbContext.Patients.Where(p => p.PatientID == parentID).FirstOrDefault();
                        break;
                    case IDType.Referral:
                        Referral = unitOfWork.DbContext.Referrals.Where(r => r.ReferralID == parentID).FirstOrDefault();
                        if (Referral == null) throw new HttpException(404, "Referral " + parentID + " was not found.");
                        Patient = Referral.Patient;
                        break;
                }
            }

            NIHSSC.load();
        }

        protected void btnSubmitNIHSSPopout_Click(object sender, EventArgs e)
        {
            NIHSSC.submit();
            // Runs in the popup, calls close on the opener's Popout object, then sets that
            // reference to undefined.
            var script = "window.opener.Popout.close();window.opener.Popout=undefined;";
            ClientScript.RegisterClientScriptBlock(GetType(), "closePopout", script, true);
        }
    }
}
