namespace StrokeProtocol
{
    public partial class _default
    {
        protected global::System.Web.UI.HtmlControls.HtmlLink cssStyles;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxy1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidIsEditing;
        protected global::System.Web.UI.WebControls.HiddenField serverCurTime;
        protected global::System.Web.UI.WebControls.HiddenField ArrivalAtED;
        protected global::System.Web.UI.WebControls.HiddenField SeenWellTime;
        protected global::System.Web.UI.WebControls.HiddenField isNew;
        protected global::System.Web.UI.WebControls.HiddenField hidReferralID;
        protected global::System.Web.UI.WebControls.HiddenField hidPatientID;
        protected global::System.Web.UI.WebControls.HiddenField hidDocumentID;
        protected global::System.Web.UI.WebControls.HiddenField hfDateFormat;
        protected global::System.Web.UI.WebControls.HiddenField hfToLocalTime;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnEdit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Button btnSendNotification;
        protected global::System.Web.UI.WebControls.LinkButton lnkPrintReport;
        protected global::System.Web.UI.WebControls.Label lblThrombolysisStatus;
        protected global::System.Web.UI.WebControls.Label lblCurTime;
        protected global::System.Web.UI.WebControls.Label lblSinceSeenWell;
        protected global::System.Web.UI.WebControls.Label lblSinceEDArrival;
        protected global::System.Web.UI.WebControls.Label lblTreatDontTreat;
        protected global::System.Web.UI.WebControls.Panel pnlNewPat;
        protected global::StrokeProtocol.Registration1 RegistrationCNewPat;
        protected global::System.Web.UI.WebControls.Panel pnlHasPat;
        protected global::StrokeProtocol.Registration1 RegistrationC;
        protected global::StrokeProtocol.MedicalHistory1 MedicalHistoryC;
        protected global::StrokeProtocol.Examination1 ExaminationC;
        protected global::StrokeProtocol.LabsAndInvestigations1 LabsAndInvestigationsC;
        protected global::StrokeProtocol.Contraindications1 ContraindicationsC;
        protected global::StrokeProtocol.NIHSS NIHSSC;
        protected global::StrokeProtocol.Thrombolysis1 ThrombolysisC;
    }
}
