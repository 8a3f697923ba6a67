// Stand-in for the SecondOpinion host's page base classes (the real host cannot be had): the signed-in user
// (the store's one user) with every site, and a form page that opens (?oid=N) or creates (?pidt=...&pid=N)
// its object on the first request and keeps its document, patient and referral across postbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace SecondOpinion
{
    public class SOBasePage : Page
    {
        public User CurrentUser
        {
            get { return HostStore.All<User>().First(); }
        }

        public int CurrentUserID
        {
            get { return CurrentUser.UserID; }
        }

        public List<Site> CurrentUserAvailableSites
        {
            get { return HostStore.All<Site>(); }
        }

        public string Version
        {
            get { return typeof(SOBasePage).Assembly.GetName().Version.ToString(); }
        }
    }

    public class SOFormBasePage : SOBasePage
    {
        private Document _Document;
        private Patient _Patient;
        private Referral _Referral;

        public bool InEditMode
        {
            get { return ViewState["InEditMode"] != null && (bool)ViewState["InEditMode"]; }
            set { ViewState["InEditMode"] = value; }
        }

        public Document Document
        {
            get { return _Document ?? (_Document = HostStore.Find<Document>(ViewState["DocumentID"])); }
            set { _Document = value; }
        }

        public Patient Patient
        {
            get { return _Patient ?? (_Patient = HostStore.Find<Patient>(ViewState["PatientID"])); }
            set { _Patient = value; }
        }

        public Referral Referral
        {
            get { return _Referral ?? (_Referral = HostStore.Find<Referral>(ViewState["ReferralID"])); }
            set { _Referral = value; }
        }

        public int DocumentID { get { return Document == null ? 0 : Document.DocumentID; } }
        public int PatientID { get { return Patient == null ? 0 : Patient.PatientID; } }
        public int ReferralID { get { return Referral == null ? 0 : Referral.ReferralID; } }

        /// <summary>
        /// On the first request, opens the object of ?oid=N or creates one under ?pidt=Root|Site|Patient|Referral&amp;pid=N.
        /// </summary>
        protected void ProcessRequest()
        {
            if (IsPostBack) return;
            int id;
            if (int.TryParse(Request["oid"], out id))
                OpenObject(id);
            else if (Request["pidt"] != null)
            {
                int.TryParse(Request["pid"], out id);
                CreateObject((IDType)Enum.Parse(typeof(IDType), Request["pidt"]), id);
            }
        }

        protected virtual void OpenObject(int objectID)
        {
        }

        protected virtual void CreateObject(IDType parentIDType, int parentID)
        {
        }

        /// <summary>
        /// Adds a document of the registered type for the current patient and referral; SaveChanges stores it.
        /// </summary>
        protected Document CreateDocument(UnitOfWorkScope unitOfWork, string documentTypeGUID, string tags, string parentIDType = null)
        {
            var document = unitOfWork.DbContext.Create<Document>();
            document.DocumentType = unitOfWork.DbContext.DocumentTypes
                .FirstOrDefault(t => t.GUID == documentTypeGUID && (parentIDType == null || t.ParentIDType == parentIDType));
            document.Description = document.FileName = document.DocumentType == null ? null : document.DocumentType.Name;
            document.Patient = Patient;
            document.Referral = Referral;
            document.Author = CurrentUser;
            document.CreatedDt = document.UpdatedDt = DateTime.Now;
            unitOfWork.DbContext.Add(document);
            return document;
        }

        protected virtual void Page_LoadComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tells the host's window (soform.js) that the document changed.
        /// </summary>
        protected void RaiseFormChangedForDocument()
        {
            ClientScript.RegisterStartupScript(typeof(SOFormBasePage), "FormChanged", "soform.formChanged(" + DocumentID + ");", true);
        }

        /// <summary>
        /// Tells the host's window (soform.js) to close the form.
        /// </summary>
        protected void RaiseFormCloseForDocument()
        {
            ClientScript.RegisterStartupScript(typeof(SOFormBasePage), "FormClose", "soform.formClose(" + DocumentID + ");", true);
        }

        protected override object SaveViewState()
        {
            ViewState["DocumentID"] = DocumentID;
            ViewState["PatientID"] = PatientID;
            ViewState["ReferralID"] = ReferralID;
            return base.SaveViewState();
        }
    }

    public class SOBaseUserControl : UserControl
    {
        public SOFormBasePage FormBasePage
        {
            get { return (SOFormBasePage)Page; }
        }

        public int CurrentUserID
        {
            get { return FormBasePage.CurrentUserID; }
        }
    }
}
