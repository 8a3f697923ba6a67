/*
 * Page that creates a FormInputManager for itself on load. Once loading completes, it registers
 * the manager's form input controls before running the base page's LoadComplete handling.
 */
using System.Text;
using System.Web.UI;
using SecondOpinion;
using MediaFuture.Web.FormInput;

namespace StrokeProtocol
{
    public partial class test : SOFormBasePage
    {
        private FormInputManager _FormInputManager;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The manager is built for this page and kept in a field for Page_LoadComplete.
            _FormInputManager = FormInputManager.InitInstance(this);
        }

        protected override void Page_LoadComplete(object sender, System.EventArgs e)
        {
            // Page_Load has already run by this point, so the manager field is set when
            // registration happens.
            _FormInputManager.AddAndRegisterFormInputControls();
            base.Page_LoadComplete(sender, e);
        }

        protected void Button1_Click(object sender, System.EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("$(window).load(function() {");
            bool validated = false;
        }
    }
}
