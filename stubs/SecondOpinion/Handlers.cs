// Stand-in for the SecondOpinion host's screens and its part of delete (the real host cannot be had):
// host.axd lists the store as JSON; delete.axd?id=N calls the delete(id) of the form class that the
// document type's plug-in registered (PAssembly DLL, Namespece, FormClass) and answers its result.
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;

namespace SecondOpinion
{
    public class HostScreen : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            var store = new
            {
                Patients = HostStore.All<Patient>().Select(p => new { p.PatientID, p.VisibleID, p.FirstName, p.LastName, p.Gender, p.Weight, p.isWeightKGS, DateOfBirth = p.DateOfBirth.ToString("yyyy-MM-dd"), SiteID = p.Site == null ? 0 : p.Site.SiteID }),
                Referrals = HostStore.All<Referral>().Select(r => new { r.ReferralID, r.SecondaryID, PatientID = r.Patient == null ? 0 : r.Patient.PatientID, r.Summary, Specialty = r.Specialty == null ? null : r.Specialty.Name, r.Urgency, r.Ready, r.Body }),
                Documents = HostStore.All<Document>().Select(d => new { d.DocumentID, Type = d.DocumentType == null ? null : d.DocumentType.GUID, PatientID = d.Patient == null ? 0 : d.Patient.PatientID, ReferralID = d.Referral == null ? 0 : d.Referral.ReferralID, Comments = d.Comments.Count }),
                Consultations = HostStore.All<Consultation>().Select(c => new { c.ConsultationID, DocumentID = c.Document == null ? 0 : c.Document.DocumentID, ReferralID = c.Referral == null ? 0 : c.Referral.ReferralID, c.Body, c.Complete }),
                DocumentTypes = HostStore.All<DocumentType>().Select(t => new { t.DocumentTypeID, t.GUID, t.Name, t.ParentIDType, PAssembly = t.PAssembly == null ? null : t.PAssembly.Namespece }),
                PAssemblys = HostStore.All<PAssembly>().Select(a => new { a.PAssemblyID, a.DLL, a.Namespece, a.DbContextClass, a.FormClass, Relationships = a.Relationships.Count }),
                Specialties = HostStore.All<Specialty>().Select(s => new { s.SpecialtyID, s.Name }),
                AuditEntries = HostStore.AuditEntries.ToList()
            };
            context.Response.ContentType = "application/json";
            context.Response.Write(new JavaScriptSerializer().Serialize(store));
        }
    }

    public class DeleteHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            int id;
            int.TryParse(context.Request["id"], out id);
            var document = HostStore.Find<Document>(id);
            var plugin = document == null || document.DocumentType == null ? null : document.DocumentType.PAssembly;
            bool deleted = false;
            if (plugin != null)
            {
                var assembly = Assembly.Load(plugin.DLL.Substring(0, plugin.DLL.Length - ".dll".Length));
                var form = Activator.CreateInstance(assembly.GetType(plugin.Namespece + "." + plugin.FormClass, true));
                deleted = (bool)form.GetType().GetMethod("delete").Invoke(form, new object[] { id });
            }
            context.Response.ContentType = "text/plain";
            context.Response.Write(deleted ? "true" : "false");
        }
    }
}
