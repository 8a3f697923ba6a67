// Stand-in for the host's MediaFuture.Web.FormInput validation (the real one cannot be had):
// the checks of one request are collected by the FormInputManager and shown at their fields.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MediaFuture.Web.FormInput
{
    public class FormInputManager
    {
        private const string ItemKey = "MediaFuture.Web.FormInput.FormInputManager";
        private readonly Dictionary<string, List<string>> _Errors = new Dictionary<string, List<string>>();
        private readonly Page _Page;
        private bool _Shown;

        private FormInputManager(Page page)
        {
            _Page = page;
        }

        /// <summary>
        /// Starts the manager of the current request for the page.
        /// </summary>
        public static FormInputManager InitInstance(Page page)
        {
            var manager = new FormInputManager(page);
            HttpContext.Current.Items[ItemKey] = manager;
            return manager;
        }

        /// <summary>
        /// The manager of the current request.
        /// </summary>
        public static FormInputManager Instance
        {
            get
            {
                return (FormInputManager)HttpContext.Current.Items[ItemKey]
                    ?? InitInstance(HttpContext.Current.Handler as Page);
            }
        }

        public bool HasFormInputErrors
        {
            get { return _Errors.Count > 0; }
        }

        /// <summary>
        /// Records the required message when the text box is empty, else the pattern message when the text does not match.
        /// </summary>
        public void EnsureFilledIn(TextBox textBox, string fieldClientID, string requiredMessage, string pattern, string patternMessage)
        {
            if (string.IsNullOrWhiteSpace(textBox.Text))
                AddError(fieldClientID, requiredMessage);
            else if (!string.IsNullOrEmpty(pattern) && !Regex.IsMatch(textBox.Text, pattern))
                AddError(fieldClientID, patternMessage);
        }

        public void AddFormInputError(FormInputField field, string message)
        {
            AddError(field.ClientID, message);
        }

        /// <summary>
        /// Lets each field show its messages when it renders.
        /// </summary>
        public void ShowFormInputErrors()
        {
            _Shown = true;
        }

        /// <summary>
        /// Finds the page's fields and registers the script that marks those in error.
        /// </summary>
        public void AddAndRegisterFormInputControls()
        {
            var inError = Fields(_Page).Where(f => ErrorsFor(f.ClientID).Any()).Select(f => "#" + f.ClientID).ToList();
            if (inError.Count > 0)
                ScriptManager.RegisterStartupScript(_Page, typeof(FormInputManager), "FormInputErrors",
                    "$('" + string.Join(",", inError) + "').addClass('formInputFieldError');", true);
        }

        internal IEnumerable<string> ErrorsFor(string fieldClientID)
        {
            List<string> messages;
            return _Shown && _Errors.TryGetValue(fieldClientID, out messages) ? messages : Enumerable.Empty<string>();
        }

        private void AddError(string fieldClientID, string message)
        {
            List<string> messages;
            if (!_Errors.TryGetValue(fieldClientID, out messages))
                _Errors[fieldClientID] = messages = new List<string>();
            messages.Add(message);
        }

        private static IEnumerable<FormInputField> Fields(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is FormInputField)
                    yield return (FormInputField)child;
                foreach (var field in Fields(child))
                    yield return field;
            }
        }
    }

    /// <summary>
    /// A container of one form field that shows the field's messages.
    /// </summary>
    public class FormInputField : Panel
    {
        public void ShowError(string message)
        {
            FormInputManager.Instance.AddFormInputError(this, message);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            foreach (var message in FormInputManager.Instance.ErrorsFor(ClientID))
            {
                writer.Write("<span class=\"formInputError\">");
                writer.WriteEncodedText(message);
                writer.Write("</span>");
            }
        }
    }
}
