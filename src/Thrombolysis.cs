/*
 * Entity for the "thrombolysis" table, keyed by ThrombolysisID. It holds integer links to a
 * document and a consultation, plus an int Treatment code.
 */
using SecondOpinion;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace StrokeProtocol
{
    [Serializable()]
    [Table("thrombolysis")]
    public class Thrombolysis
    {
        [Key]
        public int ThrombolysisID { get; set; }
        public int DocumentID { get; set; }

        public int Treatment { get; set; }

        public int ConsultationID { get; set; }

    }
}
