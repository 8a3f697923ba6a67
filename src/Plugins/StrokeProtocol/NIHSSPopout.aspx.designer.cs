namespace StrokeProtocol
{
    public partial class NIHSSPopout
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidIsEditing;

        protected global::System.Web.UI.WebControls.HiddenField hfDateFormat;

        protected global::System.Web.UI.WebControls.HiddenField hfToLocalTime;

        protected global::System.Web.UI.WebControls.Button btnSubmitNIHSSPopout;

        protected global::StrokeProtocol.NIHSS NIHSSC;
    }
}
