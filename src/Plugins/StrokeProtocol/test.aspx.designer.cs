namespace StrokeProtocol
{
    public partial class test
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxy1;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::MediaFuture.Web.FormInput.FormInputField fldFirstName;

        protected global::System.Web.UI.WebControls.TextBox txtFirstName;

        protected global::MediaFuture.Web.FormInput.FormInputField fldRegistration;

        protected global::StrokeProtocol.Registration1 RegistrationC;

        protected global::StrokeProtocol.MedicalHistory1 MedicalHistoryC;

        protected global::StrokeProtocol.Examination1 ExaminationC;

        protected global::StrokeProtocol.LabsAndInvestigations1 LabsAndInvestigationsC;

        protected global::StrokeProtocol.Contraindications1 ContraindicationsC;

        protected global::StrokeProtocol.NIHSS NIHSSC;
    }
}
