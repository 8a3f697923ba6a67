using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;

namespace StrokeProtocol
{
    /// <summary>
    /// Interface for accessing database of SecondOpinion application
    /// </summary>
    public interface IfpStrokeProtocolDbContext
    {
        /// <summary>
        /// Returns list of stroke protocol objects
        /// </summary>
        /// <value>stroke protocol list</value>
        IQueryable<StrokeProtocol> StrokeProtocols { get; }

        /// <summary>
        /// Returns list of medical examination objects
        /// </summary>
        /// <value>medical examination list</value>
        IQueryable<Examination> Examinations { get; }

        /// <summary>
        /// Returns list of medical history objects
        /// </summary>
        /// <value>medical history list</value>
        IQueryable<MedicalHisotry> MedicalHisotries { get; }

        /// <summary>
        /// Returns list of lab tests objects
        /// </summary>
        /// <value>lab tests list</value>
        IQueryable<LabsAndInvestigation> LabsAndInvestigations { get; }

        /// <summary>
        /// Returns list of contraindication objects
        /// </summary>
        /// <value>contraindication</value>
        IQueryable<Contraindication> Contraindications { get; }

        /// <summary>
        /// Returns list of NIHSS objects
        /// </summary>
        /// <value>NIHSS list</value>
        IQueryable<NIHSScale> NIHSScales { get; }

        /// <summary>
        /// Returns list of registration objects
        /// </summary>
        /// <value>registration list</value>
        IQueryable<Registration> Registrations { get; }

        /// <summary>
        /// Returns list of thrombolysis objects
        /// </summary>
        /// <value>thrombolysis list</value>
        IQueryable<Thrombolysis> Thrombolyses { get; }

        /// <summary>
        /// Save changes to database
        /// </summary>
        int SaveChanges();

        /// <summary>
        /// Adds entity to database
        /// </summary>
        /// <param name="entity">entity object</param>
        /// <typeparam name="T">object data type</typeparam>
        void Add<T>(T entity) where T : class;

        /// <summary>
        /// Removes entity from database
        /// </summary>
        /// <param name="entity">entity object</param>
        /// <typeparam name="T">object data type</typeparam>
        void Remove<T>(T entity) where T : class;

        /// <summary>
        /// Creates database entry for passed object
        /// </summary>
        /// <typeparam name="T">object data type</typeparam>
        T Create<T>() where T : class;

        /// <summary>
        /// Removes entity by passed ID
        /// </summary>
        /// <param name="id">entity ID</param>
        void RemoveByID<T>(object id) where T : class, new();
    }
}
