/*
 * Entity class mapped to the "examination" table. Each row is keyed by ExaminationID and linked to
 * a document through DocumentID. Vital signs and findings are kept as free-text strings, alongside
 * two yes/no flags.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace StrokeProtocol
{
    [Serializable()]
    [Table("examination")]
    public class Examination
    {
        [Key]
        public int ExaminationID { get; set; }
        /// <summary>
        /// A plain int rather than a nullable one, so every examination row carries a document ID;
        /// no navigation property is declared here.
        /// </summary>
        public int DocumentID { get; set; }

        //BP
        public string BP { get; set; }

        //Pulse
        public string Pulse { get; set; }

        //Temperature
        public string Temperature { get; set; }

        //OtherNeuroFindings
        public string OtherNeuroFindings { get; set; }

        //Cardiac 
        public bool CardiacExamNormal { get; set; }
        /// <summary>
        /// Free-text detail kept beside the CardiacExamNormal flag; nothing in this class ties the
        /// two values together.
        /// </summary>
        public string CardiacExam { get; set; }
        public bool RecentBruisTraumaPresent { get; set; }
        public string OtherRelFindings { get; set; }
    }
}
