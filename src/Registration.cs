/*
 * Maps an Entity Framework entity to the registration table, linked to a form document by
 * DocumentID. It holds age, handedness flags, onset circumstances and key event times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace StrokeProtocol
{
    [Table("registration")]
    [Serializable]
    public class Registration
    {
        [Key]
        public int RegistrationID { get; set; }
        public int DocumentID { get; set; }
        public int Age { get; set; }
        public bool HandednessRight { get; set; }
        public bool HandednessLeft { get; set; }
        public bool HandednessUnknown { get; set; }
        public bool OnsetWitnessed { get; set; }
        public bool WokeWithSymptoms { get; set; }

        /// <summary>
        /// A default DateTime value means the time is unset; the form page shows it as an empty
        /// field.
        /// </summary>
        public DateTime LastSeenWell { get; set; }
        public DateTime ArrivalAtED { get; set; }
        public DateTime ConsutBegan { get; set; }
        public DateTime CTHead { get; set; }

    }
}
