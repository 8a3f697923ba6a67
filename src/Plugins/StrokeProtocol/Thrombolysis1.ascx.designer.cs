namespace StrokeProtocol
{
    public partial class Thrombolysis1
    {
        protected global::System.Web.UI.WebControls.HiddenField hfDateFormat;

        protected global::System.Web.UI.WebControls.HiddenField hfToLocalTime;

        protected global::System.Web.UI.WebControls.Panel pnlRead;

        protected global::System.Web.UI.WebControls.Label lblTreat;

        protected global::System.Web.UI.WebControls.Label lblConsultation;

        protected global::System.Web.UI.WebControls.Panel pnlEdit;

        protected global::MediaFuture.Web.FormInput.FormInputField fldTreatments;

        protected global::System.Web.UI.WebControls.RadioButton rbTreat;

        protected global::System.Web.UI.WebControls.RadioButton rbDontTreat;

        protected global::MediaFuture.Web.FormInput.FormInputField fldReferralBody;

        protected global::System.Web.UI.WebControls.Label lblScale;

        protected global::System.Web.UI.WebControls.TextBox txtBody;

        protected global::AjaxControlToolkit.HtmlEditorExtender heeBody;
    }
}
