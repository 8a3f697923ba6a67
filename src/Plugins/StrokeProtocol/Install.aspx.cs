/*
 * Registers the StrokeProtocol plugin with the host application's database each time the page
 * loads. It writes a PAssembly row for the plugin's DLL, with one Patient-to-Registration
 * relationship, then four DocumentType rows that share one GUID and differ only in ParentIDType,
 * then a Neurology specialty. Every step first checks whether its data is already present, so
 * repeated loads add nothing once the rows exist. All work runs inside one UnitOfWorkScope, with a
 * SaveChanges after each insert.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SecondOpinion;

namespace StrokeProtocol
{
    public partial class Install : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included; the existence checks inside installPlugin
            // are what keep repeated runs from inserting duplicates.
            installPlugin();
        }

        public void installPlugin()
        {
            //Instantiate the unit of work scope
            using (var uow = new SecondOpinion.UnitOfWorkScope())
            {
                // Holds the plugin's assembly row, either newly created or found, so each
                // DocumentType below can reference it through PAssembly.
                SecondOpinion.PAssembly p = null;

                //Enter the assembly into the PAssembly table in the database, if it isn't already there.
                if (!uow.DbContext.PAssemblys.Any((p1) => p1.Namespece == "StrokeProtocol"))
                {
                    p = new PAssembly();
                    p.DLL = "StrokeProtocol.dll";
                    p.Namespece = "StrokeProtocol";
                    p.DbContextClass = "fpStrokeProtocolDbContext";
                    p.FormClass = "_default";
                    // The relationship is attached to the new assembly before Add, so it is stored
                    // in the same SaveChanges as its parent row.
                    p.Relationships.Add(new PRelationship() { Table1 = "Patient", Table1Field = "PatientID", Table2 = "Registration", Table2Field = "PatientID" });
                    uow.DbContext.Add(p);
                    // Saved at once so the assembly exists before the document types that
                    // reference it are added.
                    uow.SaveChanges();
                }
                else
                {
                    // First cannot come up empty here, because the Any check above has just found
                    // a row with this Namespece.
                    p = uow.DbContext.PAssemblys.First((p1) => p1.Namespece == "StrokeProtocol");
                }

                //Enter the document type into the database, if it isn't already there
                if (uow.DbContext.DocumentTypes.ToList().Where(u => u.GUID == "81806969-34bf-428b-9dbb-f2ad6be634d6").ToList().Count <= 0)
                {
                    // The four rows share Name, GUID, view page and icon and differ only in
                    // ParentIDType (Root, Site, Patient, Referral). The guard matches on GUID
                    // alone, so if any one of them exists, none of the four is added. The GUID
                    // filter runs in memory on the list of all document types.
                    SecondOpinion.DocumentType d = new SecondOpinion.DocumentType()
                    {
                        CreatedDt = DateTime.Now,
                        UpdatedDt = DateTime.Now,
                        isPlugin = true,
                        Name = "StrokeProtocol",
                        GUID = "81806969-34bf-428b-9dbb-f2ad6be634d6",
                        ViewPageName = "Plugins/StrokeProtocol/default.aspx",
                        LargeIcon = "StrokeProtocol-128.png",
                        ParentIDType = "Root",
                        PAssembly = p
                    };
                    uow.DbContext.Add(d);
                    uow.SaveChanges();

                    // d was already added and saved, so assigning a new object creates a second
                    // row instead of changing the first; each row gets its own SaveChanges.
                    d = new SecondOpinion.DocumentType()
                    {
                        CreatedDt = DateTime.Now,
                        UpdatedDt = DateTime.Now,
                        isPlugin = true,
                        Name = "StrokeProtocol",
                        GUID = "81806969-34bf-428b-9dbb-f2ad6be634d6",
                        ViewPageName = "Plugins/StrokeProtocol/default.aspx",
                        LargeIcon = "StrokeProtocol-128.png",
                        ParentIDType = "Site",
                        PAssembly = p
                    };
                    uow.DbContext.Add(d);
                    uow.SaveChanges();

                    d = new SecondOpinion.DocumentType()
                    {
                        CreatedDt = DateTime.Now,
                        UpdatedDt = DateTime.Now,
                        isPlugin = true,
                        Name = "StrokeProtocol",
                        GUID = "81806969-34bf-428b-9dbb-f2ad6be634d6",
                        ViewPageName = "Plugins/StrokeProtocol/default.aspx",
                        LargeIcon = "StrokeProtocol-128.png",
                        ParentIDType = "Patient",
                        PAssembly = p
                    };
                    uow.DbContext.Add(d);
                    uow.SaveChanges();

                    d = new SecondOpinion.DocumentType()
                    {
                        CreatedDt = DateTime.Now,
                        UpdatedDt = DateTime.Now,
                        isPlugin = true,
                        Name = "StrokeProtocol",
                        GUID = "81806969-34bf-428b-9dbb-f2ad6be634d6",
                        ViewPageName = "Plugins/StrokeProtocol/default.aspx",
                        LargeIcon = "StrokeProtocol-128.png",
                        ParentIDType = "Referral",
                        PAssembly = p
                    };
                    uow.DbContext.Add(d);
                    uow.SaveChanges();
                }

                //Enter Neurology into the specialty table, if it isn't already there
                if (uow.DbContext.Specialties.ToList().Where(s => s.Name == "Neurology").SingleOrDefault() == null)
                {
                    // The guard matches Neurology by name in memory; SingleOrDefault throws if
                    // more than one such row already exists, so this step only inserts when there
                    // is none.
                    SecondOpinion.Specialty s = new SecondOpinion.Specialty()
                    {
                        CreatedDt = DateTime.Now,
                        UpdatedDt = DateTime.Now,
                        Name = "Neurology"
                    };
                    uow.DbContext.Add(s);
                    uow.SaveChanges();
                }
            }
        }
    }
}
