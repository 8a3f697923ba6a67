// Stand-in for the AjaxControlToolkit's HtmlEditorExtender, which no registry here serves:
// a plain extender control that names its target; the target text box stays a plain text area.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class HtmlEditorExtender : Control
    {
        public string TargetControlID { get; set; }
    }
}
