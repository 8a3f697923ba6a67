namespace StrokeProtocol
{
    public partial class Examination1
    {
        protected global::System.Web.UI.WebControls.HiddenField hfDateFormat;
        protected global::System.Web.UI.WebControls.HiddenField hfToLocalTime;
        protected global::System.Web.UI.WebControls.Panel pnlRead;
        protected global::System.Web.UI.WebControls.Label lblVSBP;
        protected global::System.Web.UI.WebControls.Label lblVSPulse;
        protected global::System.Web.UI.WebControls.Label lblVSTemp;
        protected global::System.Web.UI.WebControls.Label lblONF;
        protected global::System.Web.UI.WebControls.Label lblCardiacExam;
        protected global::System.Web.UI.WebControls.Label lblCardiacExamInfo;
        protected global::System.Web.UI.WebControls.Label lblRBT;
        protected global::System.Web.UI.WebControls.Label lblORF;
        protected global::System.Web.UI.WebControls.Panel pnlEdit;
        protected global::MediaFuture.Web.FormInput.FormInputField fldVS;
        protected global::System.Web.UI.WebControls.TextBox txtVSBP;
        protected global::MediaFuture.Web.FormInput.FormInputField fldVSPulse;
        protected global::System.Web.UI.WebControls.TextBox txtVSPulse;
        protected global::MediaFuture.Web.FormInput.FormInputField fldVSTemp;
        protected global::System.Web.UI.WebControls.TextBox txtVSTemp;
        protected global::MediaFuture.Web.FormInput.FormInputField fldONF;
        protected global::System.Web.UI.WebControls.TextBox txtONF;
        protected global::MediaFuture.Web.FormInput.FormInputField fldCE;
        protected global::System.Web.UI.WebControls.RadioButton rbCENormal;
        protected global::System.Web.UI.WebControls.RadioButton rbCEAbnormal;
        protected global::System.Web.UI.WebControls.TextBox txtCEExplain;
        protected global::MediaFuture.Web.FormInput.FormInputField fldRBT;
        protected global::System.Web.UI.WebControls.RadioButton rbRBTPresent;
        protected global::System.Web.UI.WebControls.RadioButton rbRBTAbsent;
        protected global::MediaFuture.Web.FormInput.FormInputField fldORF;
        protected global::System.Web.UI.WebControls.TextBox txtORF;
    }
}
