/*
 * Implements IfpStrokeProtocolDbContext over plain arrays. Callers fill the public Test* arrays,
 * and each IQueryable property wraps its array with AsQueryable, so LINQ queries run in memory
 * against that data. Only reads work: SaveChanges, Add, Remove, Create and RemoveByID all throw
 * NotImplementedException.
 */
using System;
using SecondOpinion;
using System.Linq;

namespace StrokeProtocol
{
    public class MockDbContext : IfpStrokeProtocolDbContext
    {
        /// <summary>
        /// Each array must be assigned before its matching property is read, because AsQueryable
        /// throws ArgumentNullException on a null array.
        /// </summary>
        public StrokeProtocol[] TestStrokeProtocols;       
        public Examination[] TestExaminations;        
        public MedicalHisotry[] TestMedicalHistories;
        public LabsAndInvestigation[] TestLabsAndInvestigations;
        public Contraindication[] TestContraindications;
        public NIHSScale[] TestNIHSScales;
        public Registration[] TestRegistrations;
        public Thrombolysis[] TestThrombolyses;
        /// <summary>
        /// A new queryable over the current array is built on every read, so later queries see any
        /// array that was reassigned in between.
        /// </summary>
        public IQueryable<StrokeProtocol> StrokeProtocols { get { return TestStrokeProtocols.AsQueryable(); } }
        public IQueryable<Examination> Examinations { get { return TestExaminations.AsQueryable(); } }
        public IQueryable<MedicalHisotry> MedicalHisotries { get { return TestMedicalHistories.AsQueryable(); } }
        public IQueryable<LabsAndInvestigation> LabsAndInvestigations { get { return TestLabsAndInvestigations.AsQueryable(); } }
        public IQueryable<Contraindication> Contraindications { get { return TestContraindications.AsQueryable(); } }
        public IQueryable<NIHSScale> NIHSScales { get { return TestNIHSScales.AsQueryable(); } }
        public IQueryable<Registration> Registrations { get { return TestRegistrations.AsQueryable(); } }
        public IQueryable<Thrombolysis> Thrombolyses { get { return TestThrombolyses.AsQueryable(); } }

        /// <summary>
        /// Any code that saves through this context fails with NotImplementedException, so it suits
        /// read-only query paths only.
        /// </summary>
        public int SaveChanges()
        {
            throw new NotImplementedException();
        }

        public void Add<T>(T entity) where T : class
        {
            throw new NotImplementedException();
        }

        public void Remove<T>(T entity) where T : class
        {
            throw new NotImplementedException();
        }

        public T Create<T>() where T : class
        {
            throw new NotImplementedException();
        }

        public void RemoveByID<T>(Object id) where T : class, new()
        {
            throw new NotImplementedException();
        }
    }
}
