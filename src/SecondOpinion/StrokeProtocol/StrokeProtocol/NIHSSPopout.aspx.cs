using System;
using SecondOpinion;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SecondOpinionStrokeProtocol;

namespace StrokeProtocol
{
    public partial class NIHSSPopout : SOFormBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            InEditMode = true;
            hidIsEditing.Value = "True";
            ProcessRequest();
        }

        protected override void OpenObject(int objectID)
        {
            var currentOwinContext = OwinContextExtension.Current(Context);
            using (currentOwinContext.CurrentUnitOfWorkScope() as UnitOfWorkScope<IfpStrokeProtocolDbContext>)
            {
                Document = IfpStrokeProtocolDbContext.Instance.Documents.Where(d => d.DocumentID == objectID).FirstOrDefault();
                Patient = Document.Patient;
                Referral = Document.Referral;
            }

            InEditMode = true;
            NIHSSC.load();
        }

        protected override void CreateObject(IDType parentIDType, int parentID)
        {
            var currentOwinContext = OwinContextExtension.Current(Context);
            InEditMode = true;
            using (currentOwinContext.CurrentUnitOfWorkScope() as UnitOfWorkScope<IfpStrokeProtocolDbContext>)
            {
                switch (parentIDType)
                {
                    case IDType.ReferrerID:
                        break;
                    case IDType.RegistrationID:
                        break;
                    case IDType.PatientID:
                        Patient = IfpStrokeProtocolDbContext.Instance.Patients.Where(p => p.PatientID == parentID).FirstOrDefault();
                        break;
                    case IDType.ReferralID:
                        Referral = IfpStrokeProtocolDbContext.Instance.Referrals.Where(r => r.ReferralID == parentID).FirstOrDefault();
                        Patient = Referral.Patient;
                        break;
                }
            }

            NIHSSC.load();
        }

        protected void btnSubmitNIHSSPopout_Click(object sender, EventArgs e)
        {
            NIHSSC.submit();
            var script = "window.opener.Popout.close();window.opener.Popout=undefined;";
            ClientScript.RegisterClientScriptBlock(GetType(), "closePopout", script, true);
        }
    }
}
