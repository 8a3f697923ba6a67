namespace StrokeProtocol
{
    public partial class LabsAndInvestigations1
    {
        protected global::System.Web.UI.WebControls.HiddenField hfDateFormat;
        protected global::System.Web.UI.WebControls.HiddenField hfToLocalTime;
        protected global::System.Web.UI.WebControls.Panel pnlRead;
        protected global::System.Web.UI.WebControls.Label lblLAIGlucose;
        protected global::System.Web.UI.WebControls.Label lblLAIHemoglobin;
        protected global::System.Web.UI.WebControls.Label lblLAIPlatelets;
        protected global::System.Web.UI.WebControls.Label lblLAIINR;
        protected global::System.Web.UI.WebControls.Label lblLAIPTT;
        protected global::System.Web.UI.WebControls.Label lblLAIWBC;
        protected global::System.Web.UI.WebControls.Label lblLAICreatinine;
        protected global::System.Web.UI.WebControls.Label lblLAIOther;
        protected global::System.Web.UI.WebControls.Label lblLAICTScan;
        protected global::System.Web.UI.WebControls.Label lblLAICTScanInfo;
        protected global::System.Web.UI.WebControls.Label lblLAIECG;
        protected global::System.Web.UI.WebControls.Label lblLAIECGInfo;
        protected global::System.Web.UI.WebControls.Panel pnlEdit;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIGlucose;
        protected global::System.Web.UI.WebControls.TextBox txtLAIGlucose;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIHemoglobin;
        protected global::System.Web.UI.WebControls.TextBox txtLAIHemoglobin;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIPlatelets;
        protected global::System.Web.UI.WebControls.TextBox txtLAIPlatelets;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIINR;
        protected global::System.Web.UI.WebControls.TextBox txtLAIINR;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIPTT;
        protected global::System.Web.UI.WebControls.TextBox txtLAIPTT;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIWBC;
        protected global::System.Web.UI.WebControls.TextBox txtLAIWBC;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAICreatinine;
        protected global::System.Web.UI.WebControls.TextBox txtLAICreatinine;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIOther;
        protected global::System.Web.UI.WebControls.TextBox txtLAIOther;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAICTScan;
        protected global::System.Web.UI.WebControls.RadioButton rbLAICTSCanHemorrhage;
        protected global::System.Web.UI.WebControls.RadioButton rbLAICTScanEarly;
        protected global::System.Web.UI.WebControls.RadioButton rbLAICTScanHyper;
        protected global::System.Web.UI.WebControls.RadioButton rbLAICTScanOld;
        protected global::System.Web.UI.WebControls.RadioButton rbLAICTScanOther;
        protected global::System.Web.UI.WebControls.TextBox txtLAICTScanAddInfo;
        protected global::MediaFuture.Web.FormInput.FormInputField fldLAIECG;
        protected global::System.Web.UI.WebControls.RadioButton rbLAIECGNSR;
        protected global::System.Web.UI.WebControls.RadioButton rbLAIECGAFib;
        protected global::System.Web.UI.WebControls.RadioButton rbLAIECGAFlut;
        protected global::System.Web.UI.WebControls.RadioButton rbLAIECGIC;
        protected global::System.Web.UI.WebControls.RadioButton rbLAIECGOther;
        protected global::System.Web.UI.WebControls.TextBox txtLAIECGAddInfo;
    }
}
