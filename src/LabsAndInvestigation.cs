/*
 * Entity holding one document's lab results and its ECG and CT findings, stored in the
 * labsandinvestigation table. Lab values are kept as free strings and are not parsed as numbers,
 * while each ECG and CT finding is a yes/no flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace StrokeProtocol
{
    [Serializable]
    [Table("labsandinvestigation")]
    public class LabsAndInvestigation
    {
        [Key]
        public int LabsAndInvestigationID { get; set; }
        /// <summary>
        /// Matched against the document's ID to find this row; it is not part of the key.
        /// </summary>
        public int DocumentID { get; set; }
        public string Glucose { get; set; }
        public string Hemoglobin { get; set; }
        public string Platelets { get; set; }
        public string INR { get; set; }
        public string PTT { get; set; }
        public string WBC { get; set; }
        public string Creatinine { get; set; }
        public string Other { get; set; }
        public bool ECGNormal { get; set; }
        public bool ECGAtrialFibrillation { get; set; }
        public bool ECGAtrialFlutter { get; set; }
        public bool ECGIschemicChanges { get; set; }
        /// <summary>
        /// Only records that some other finding exists; its description is kept in ECGAddInfo, and
        /// CTScanOther pairs with CTScanAddInfo the same way.
        /// </summary>
        public bool ECGOther { get; set; }
        public string ECGAddInfo { get; set; }
        public bool CTScanHemorrhage { get; set; }
        public bool CTScanEarly { get; set; }
        public bool CTScanHyperdense { get; set; }
        public bool CTScanOldRemoteIschemia { get; set; }
        public bool CTScanOther { get; set; }
        public string CTScanAddInfo { get; set; }
    }
}
