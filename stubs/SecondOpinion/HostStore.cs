// Stand-in for the SecondOpinion host's database (the real host cannot be had): one process-wide store in memory,
// kept in the file that SECONDOPINION_STORE names (run/start.sh sets it): read at first use, written on each save.
// It starts with two sites, the signed-in user and the host's consultation document type; the rest comes from the plug-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace SecondOpinion
{
    public static class HostStore
    {
        private static readonly Dictionary<Type, IList> _Tables = new Dictionary<Type, IList>();
        private static readonly Dictionary<Type, int> _LastIDs = new Dictionary<Type, int>();
        public static readonly List<AuditParams> AuditEntries = new List<AuditParams>();
        private static readonly string _Path = Environment.GetEnvironmentVariable("SECONDOPINION_STORE");
        private static readonly DataContractSerializer _Serializer = new DataContractSerializer(typeof(object[]), new[]
        {
            typeof(object[]), typeof(AuditParams[]), typeof(Site), typeof(User), typeof(Patient), typeof(Specialty), typeof(Referral), typeof(PAssembly),
            typeof(DocumentType), typeof(Comment), typeof(Document), typeof(Consultation), typeof(List<Comment>), typeof(List<PRelationship>)
        }, int.MaxValue, false, true, null);

        static HostStore()
        {
            if (_Path != null && File.Exists(_Path))
            {
                Read();
                return;
            }
            Save(new object[]
            {
                new Site { Name = "City Hospital", DateFormat = "MM/dd/yyyy" },
                new Site { Name = "County Clinic", DateFormat = "dd/MM/yyyy" },
                new User { UserName = "doctor", FirstName = "Dana", LastName = "Doctor" },
                new DocumentType { GUID = "9fd8fd0c-44f8-4788-ac35-0d4eb673780c", Name = "Consultation", ParentIDType = "Referral", CreatedDt = DateTime.Now, UpdatedDt = DateTime.Now }
            }, new object[0]);
        }

        public static List<T> All<T>()
        {
            lock (_Tables)
                return Table(typeof(T)).Cast<T>().ToList();
        }

        public static T Find<T>(object id) where T : class
        {
            return id == null ? null : All<T>().FirstOrDefault(e => id.Equals(Key(e).GetValue(e, null)));
        }

        /// <summary>
        /// Adds the new entities, giving each the next id of its table, and removes the removed ones.
        /// </summary>
        public static int Save(IEnumerable<object> added, IEnumerable<object> removed)
        {
            int count = 0;
            lock (_Tables)
            {
                foreach (var entity in added)
                {
                    var table = Table(entity.GetType());
                    if (table.Contains(entity)) continue;
                    int id;
                    _LastIDs.TryGetValue(entity.GetType(), out id);
                    _LastIDs[entity.GetType()] = ++id;
                    Key(entity).SetValue(entity, id, null);
                    table.Add(entity);
                    count++;
                }
                foreach (var entity in removed)
                {
                    Table(entity.GetType()).Remove(entity);
                    count++;
                }
                Write();
            }
            return count;
        }

        /// <summary>
        /// Writes the audit log and each table with its last id to the store's file.
        /// </summary>
        public static void Write()
        {
            if (_Path == null) return;
            lock (_Tables)
            {
                var state = new List<object>();
                lock (AuditEntries)
                    state.Add(AuditEntries.ToArray());
                foreach (var table in _Tables)
                {
                    int id;
                    _LastIDs.TryGetValue(table.Key, out id);
                    state.AddRange(new object[] { table.Key.Name, id, table.Value.Cast<object>().ToArray() });
                }
                using (var file = File.Create(_Path))
                    _Serializer.WriteObject(file, state.ToArray());
            }
        }

        private static void Read()
        {
            object[] state;
            using (var file = File.OpenRead(_Path))
                state = (object[])_Serializer.ReadObject(file);
            AuditEntries.AddRange((AuditParams[])state[0]);
            for (int i = 1; i < state.Length; i += 3)
            {
                var type = typeof(HostStore).Assembly.GetType("SecondOpinion." + state[i]);
                _LastIDs[type] = (int)state[i + 1];
                _Tables[type] = ((object[])state[i + 2]).ToList();
            }
        }

        private static IList Table(Type type)
        {
            IList table;
            if (!_Tables.TryGetValue(type, out table))
                _Tables[type] = table = new List<object>();
            return table;
        }

        private static System.Reflection.PropertyInfo Key(object entity)
        {
            return entity.GetType().GetProperty(entity.GetType().Name + "ID");
        }
    }

    /// <summary>
    /// The host's context: queries over the store, and the changes that SaveChanges writes to it.
    /// </summary>
    public class SODbContext
    {
        private readonly List<object> _Added = new List<object>();
        private readonly List<object> _Removed = new List<object>();

        public IQueryable<Document> Documents { get { return HostStore.All<Document>().AsQueryable(); } }
        public IQueryable<Consultation> Consultations { get { return HostStore.All<Consultation>().AsQueryable(); } }
        public IQueryable<Site> Sites { get { return HostStore.All<Site>().AsQueryable(); } }
        public IQueryable<Patient> Patients { get { return HostStore.All<Patient>().AsQueryable(); } }
        public IQueryable<Referral> Referrals { get { return HostStore.All<Referral>().AsQueryable(); } }
        public IQueryable<Specialty> Specialties { get { return HostStore.All<Specialty>().AsQueryable(); } }
        public IQueryable<User> Users { get { return HostStore.All<User>().AsQueryable(); } }
        public IQueryable<PAssembly> PAssemblys { get { return HostStore.All<PAssembly>().AsQueryable(); } }
        public IQueryable<DocumentType> DocumentTypes { get { return HostStore.All<DocumentType>().AsQueryable(); } }

        public void Add<T>(T entity) where T : class
        {
            _Added.Add(entity);
        }

        public void Remove<T>(T entity) where T : class
        {
            if (entity != null)
                _Removed.Add(entity);
        }

        public T Create<T>() where T : class, new()
        {
            return new T();
        }

        public int SaveChanges()
        {
            int count = HostStore.Save(_Added, _Removed);
            _Added.Clear();
            _Removed.Clear();
            return count;
        }
    }
}
