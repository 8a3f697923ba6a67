/*
 * Entity Framework context for the stroke protocol tables, together with an initializer that
 * creates the database when it does not exist. Each table is exposed twice: as a DbSet on the
 * class and as an IQueryable through IfpStrokeProtocolDbContext. The generic Add, Remove, Create
 * and RemoveByID helpers change data without naming a particular set. None of the helpers saves,
 * so their changes reach the database only when the caller calls SaveChanges.
 */
using System;

namespace StrokeProtocol
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using System.Reflection;

    public class StrokeProtocolDbContextInitializer : CreateDatabaseIfNotExists<fpStrokeProtocolDbContext>
    {
        /// <summary>
        /// Adds no seed data, so a newly created database starts with empty tables.
        /// </summary>
        protected override void Seed(fpStrokeProtocolDbContext context)
        {
            context.SaveChanges();
        }
    }

    public class fpStrokeProtocolDbContext : System.Data.Entity.DbContext, IfpStrokeProtocolDbContext
    {
        #region Constructor

        /// <summary>
        /// Uses the configuration connection entry named DbContextStrokeProtocolPlugin, or a
        /// database of that name when no such entry exists.
        /// </summary>
        public fpStrokeProtocolDbContext()
            : base("DbContextStrokeProtocolPlugin")
        {

        }

        public fpStrokeProtocolDbContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
            
        }

        #endregion
        #region Db Tables

        public DbSet<StrokeProtocol> StrokeProtocols { get; set; }
        public DbSet<Examination> Examinations { get; set; }
        public DbSet<MedicalHisotry> MedicalHisotries { get; set; }
        public DbSet<LabsAndInvestigation> LabsAndInvestigations { get; set; }
        public DbSet<Contraindication> Contraindications { get; set; }
        public DbSet<NIHSScale> NIHSScales { get; set; }
        public DbSet<Registration> Registrations { get; set; }
        public DbSet<Thrombolysis> Thrombolyses { get; set; }

        /// <summary>
        /// These explicit implementations return the same sets typed as IQueryable, so code holding
        /// only the interface can query but has to use the helpers below to change data.
        /// </summary>
        IQueryable<StrokeProtocol> IfpStrokeProtocolDbContext.StrokeProtocols
        {
            get { return this.StrokeProtocols; }
        }
        IQueryable<Examination> IfpStrokeProtocolDbContext.Examinations
        {
            get { return this.Examinations; }
        }
        IQueryable<MedicalHisotry> IfpStrokeProtocolDbContext.MedicalHisotries
        {
            get { return this.MedicalHisotries; }
        }
        IQueryable<LabsAndInvestigation> IfpStrokeProtocolDbContext.LabsAndInvestigations
        {
            get { return this.LabsAndInvestigations; }
        }
        IQueryable<Contraindication> IfpStrokeProtocolDbContext.Contraindications
        {
            get { return this.Contraindications; }
        }
        IQueryable<NIHSScale> IfpStrokeProtocolDbContext.NIHSScales
        {
            get { return this.NIHSScales; }
        }
        IQueryable<Registration> IfpStrokeProtocolDbContext.Registrations
        {
            get { return this.Registrations; }
        }
        IQueryable<Thrombolysis> IfpStrokeProtocolDbContext.Thrombolyses
        {
            get { return this.Thrombolyses; }
        }
        #endregion
        #region EntityFramework Methods

        /// <summary>
        /// This gets called when the database is initiated, and tells
        /// Entity Framework to use the singular version of the table
        /// name in the database instead of appending an 's'
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
        }

        public void Add<T>(T entity) where T : class
        {
            this.Set<T>().Add(entity);
        }

        /// <summary>
        /// A null entity is ignored rather than passed to the set.
        /// </summary>
        public void Remove<T>(T entity) where T : class
        {
            if (entity != null)
            {
                this.Set<T>().Remove(entity);
            }
        }

        /// <summary>
        /// Returns a new, unattached instance from the set, which may be a proxy type; it must
        /// still be passed to Add before saving.
        /// </summary>
        public T Create<T>() where T : class
        {
            return this.Set<T>().Create();
        }

        /// <summary>
        /// Deletes by key without loading the row. A stub T gets only its key set, is attached and
        /// is marked Deleted, so the next SaveChanges issues the delete. The entity set is found by
        /// matching T's class name in the conceptual model, and only the first key member is
        /// filled, so a single-column key is assumed.
        /// </summary>
        public void RemoveByID<T>(object id) where T : class, new()
        {
            T item = new T();
            Type itemType = item.GetType();
            var objectContext = ((IObjectContextAdapter)this).ObjectContext;
            var container = objectContext.MetadataWorkspace.GetEntityContainer(objectContext.DefaultContainerName, System.Data.Entity.Core.Metadata.Edm.DataSpace.CSpace);
            string entitySetName = container.BaseEntitySets.First(b => b.ElementType.Name == itemType.Name).Name;
            var keyValuePair = objectContext.CreateEntityKey(entitySetName, item).EntityKeyValues[0];
            // SetValue throws if id does not match the key property's type, and Attach throws if
            // the context already tracks an entity with this key.
            itemType.GetProperty(keyValuePair.Key).SetValue(item, id, null);
            objectContext.CreateObjectSet<T>().Attach(item);
            objectContext.ObjectStateManager.ChangeObjectState(item, System.Data.Entity.EntityState.Deleted);
        }

        #endregion
    }
}
