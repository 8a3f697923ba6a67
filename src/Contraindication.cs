/*
 * Entity row for the contraindication table: a set of boolean flags plus a free-text Other field,
 * keyed by ContraindicationID and linked to a document through DocumentID. It is marked
 * serializable and carries only data, with no logic of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace StrokeProtocol
{
    [Serializable]
    [Table("contraindication")]
    public class Contraindication
    {
        [Key]
        public int ContraindicationID { get; set; }
        /// <summary>
        /// Plain integer link to the owning document. No foreign-key attribute or navigation
        /// property is declared here.
        /// </summary>
        public int DocumentID { get; set; }
        public bool ICHOnPlainCT { get; set; }
        public bool SAHOnPlainCT { get; set; }

        public bool BloodPressure { get; set; }
        public bool Platelets { get; set; }
        public bool INR { get; set; }
        public bool NovelAnticoagulant { get; set; }

        public bool HistICHWithHighRiskRecurrance { get; set; }
        public bool ConfirmedStrokeWithin3Months { get; set; }
        public bool ActiveInternalBleedingOrDisorder { get; set; }
        public bool IntracranOrVascWithHist { get; set; }

        public bool IntracranOrVascWithoutHist { get; set; }
        public bool MajorSurgery { get; set; }
        public bool MajorGIOrGU { get; set; }
        public bool APericarditisSABactEndocarditis { get; set; }

        public bool Pregnancy { get; set; }
        public bool MinorDeficits { get; set; }

        public string Other { get; set; }

    }
}
