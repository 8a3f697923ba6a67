// Stand-in for the SecondOpinion host's business layer and outside links (the real host cannot be had):
// look-ups in the store, the audit log, and the Zimbra and OEMR links, which only log.
using System;

namespace SecondOpinion
{
    public static class Bus
    {
        public static readonly Dal Dal = new Dal();

        public static void AuditEntry(AuditParams auditParams)
        {
            lock (HostStore.AuditEntries)
                HostStore.AuditEntries.Add(auditParams);
            HostStore.Write();
            Console.WriteLine("Audit: {0} {1} {2} by {3}", auditParams.Action, auditParams.ObjectType, auditParams.ObjectID, auditParams.CUUsername);
        }
    }

    public class Dal
    {
        public Site GetSiteBySiteID(int siteID) { return HostStore.Find<Site>(siteID); }
        public Patient GetPatientByPatientID(int patientID) { return HostStore.Find<Patient>(patientID); }
        public Referral GetReferralByReferralID(int referralID) { return HostStore.Find<Referral>(referralID); }
        public User GetUserByUserID(int userID) { return HostStore.Find<User>(userID); }

        public DocumentType GetDocumentTypeByDocumentTypeGUID(string guid)
        {
            return HostStore.All<DocumentType>().Find(t => t.GUID == guid);
        }
    }

    public class ZimbraLink
    {
        public void createZimbraContact(Patient patient)
        {
            Console.WriteLine("Zimbra contact for patient {0}", patient.PatientID);
        }
    }
}

namespace SecondOpinion.SOOEMRAPI
{
    public static class SOOEMRAPI
    {
        public static void updatePatient(Patient patient, int userID)
        {
            Console.WriteLine("OEMR update of patient {0} by user {1}", patient.PatientID, userID);
        }
    }
}
