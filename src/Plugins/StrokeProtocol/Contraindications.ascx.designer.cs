namespace StrokeProtocol
{
    public partial class Contraindications1
    {
        protected global::System.Web.UI.WebControls.HiddenField hfDateFormat;

        protected global::System.Web.UI.WebControls.HiddenField hfToLocalTime;

        protected global::System.Web.UI.WebControls.Panel pnlRead;

        protected global::System.Web.UI.WebControls.Label lblContraindications;

        protected global::System.Web.UI.WebControls.Label lblRelContra;

        protected global::System.Web.UI.WebControls.Label lblOtherContra;

        protected global::System.Web.UI.WebControls.Panel pnlEdit;

        protected global::System.Web.UI.WebControls.CheckBox chkICHOnPlainCT;

        protected global::System.Web.UI.WebControls.CheckBox chkSAHOnPlainCT;

        protected global::System.Web.UI.WebControls.CheckBox chkBloodPressure;

        protected global::System.Web.UI.WebControls.CheckBox chkPlatelets;

        protected global::System.Web.UI.WebControls.CheckBox chkINR;

        protected global::System.Web.UI.WebControls.CheckBox chkNovelAnticoagulant;

        protected global::System.Web.UI.WebControls.CheckBox chkHistICHWithHighRiskRecurrance;

        protected global::System.Web.UI.WebControls.CheckBox chkConfirmedStrokeWithin3Months;

        protected global::System.Web.UI.WebControls.CheckBox chkActiveInternalBleedingOrDisorder;

        protected global::System.Web.UI.WebControls.CheckBox chkIntracranOrVascWithHist;

        protected global::System.Web.UI.WebControls.CheckBox chkIntracranOrVascWithoutHist;

        protected global::System.Web.UI.WebControls.CheckBox chkMajorSurgery;

        protected global::System.Web.UI.WebControls.CheckBox chkMajorGIOrGU;

        protected global::System.Web.UI.WebControls.CheckBox chkAPericarditisSABactEndocarditis;

        protected global::System.Web.UI.WebControls.CheckBox chkPregnancy;

        protected global::System.Web.UI.WebControls.CheckBox chkMinorDeficits;

        protected global::MediaFuture.Web.FormInput.FormInputField fldCTTOther;

        protected global::System.Web.UI.WebControls.TextBox txtCTTOther;
    }
}
