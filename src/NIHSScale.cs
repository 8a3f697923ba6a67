/*
 * Holds one recorded scale assessment as a flat entity on the nihsscale table: key, link and
 * timing columns, then one boolean per answer option of each item, and free-text columns beside
 * the amputation and intubation options. An item's answer is whichever flag in its group is true.
 * No score is stored or computed here, and the class doesn't keep a group's flags exclusive, so
 * callers decide how a group with zero or several true flags is read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace StrokeProtocol
{
    /// <summary>
    /// http://www.strokecenter.org/trials/scales/nihss.html#Form
    /// </summary>
    [Serializable]
    [Table("nihsscale")]
    public class NIHSScale
    {
        /// <summary>
        /// Primary key of the nihsscale row.
        /// </summary>
        [Key]
        public int NIHSScaleID { get; set; }

        /// <summary>
        /// Plain int with no foreign-key attribute or navigation property, so any link it stands
        /// for is kept only by the code that sets it.
        /// </summary>
        public int DocumentID { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime TimeTaken { get; set; }

        /// <summary>
        /// Plain int, like DocumentID, with nothing here tying it to another row.
        /// </summary>
        public int AdministeredBy { get; set; }

        /// <summary>
        /// The four levelOfConc flags form one group; each following run of same-prefix flags forms
        /// another.
        /// </summary>
        public bool levelOfConcAlert { get; set; }

        public bool levelOfConcnNotAlertArousable { get; set; }

        public bool levelOfConcNotAlertNonStereo { get; set; }

        public bool levelOfConcOnlyWReflex { get; set; }

        public bool LOCQBoth { get; set; }

        public bool LOCQOne { get; set; }

        public bool LOCQNone { get; set; }

        public bool LOCCBoth { get; set; }

        public bool LOCCOne { get; set; }

        public bool LOCCNone { get; set; }

        public bool BestGazeNormal { get; set; }
        
        public bool BestGazePartial { get; set; }

        public bool BestGazeForced { get; set; }

        public bool VisualLossNone { get; set; }

        public bool VisualLossPartial { get; set; }

        public bool VisualLossComplete { get; set; }

        public bool VisualLossBilateral { get; set; }

        public bool FacialPalsNormal { get; set; }

        public bool FacialPalsMinor { get; set; }

        public bool FacialPalsPartial { get; set; }

        public bool FacialPalsComplete { get; set; }

        /// <summary>
        /// The MAL group has six options; MALAmputation pairs with MALAmputationExplanation, a
        /// pattern repeated for MAR, MLL, MLR and LimbAtaxia.
        /// </summary>
        public bool MALNoDrift { get; set; }

        public bool MALDrift { get; set; }

        public bool MALSomeGravityEffort { get; set; }

        public bool MALNoGravityEffort { get; set; }

        public bool MALNoMovement { get; set; }
        
        public bool MALAmputation { get; set; }

        /// <summary>
        /// May be null or set regardless of MALAmputation; nothing here links the text to its flag.
        /// </summary>
        public string MALAmputationExplanation { get; set; }

        public bool MARNoDrift { get; set; }

        public bool MARDrift { get; set; }

        public bool MARSomeGravityEffort { get; set; }

        public bool MARNoGravityEffort { get; set; }

        public bool MARNoMovement { get; set; }

        public bool MARAmputation { get; set; }

        public string MARAmputationExplanation { get; set; }

        public bool MLLNoDrift { get; set; }

        public bool MLLDrift { get; set; }

        public bool MLLSomeGravityEffort { get; set; }

        public bool MLLNoGravityEffort { get; set; }

        public bool MLLNoMovement { get; set; }

        public bool MLLAmputation { get; set; }

        public string MLLAmputationExplanation { get; set; }

        public bool MLRNoDrift { get; set; }

        public bool MLRDrift { get; set; }

        public bool MLRSomeGravityEffort { get; set; }

        public bool MLRNoGravityEffort { get; set; }

        public bool MLRNoMovement { get; set; }

        public bool MLRAmputation { get; set; }

        public string MLRAmputationExplanation { get; set; }

        public bool LimbAtaxiaAbsent { get; set; }

        public bool LimbAtaxiaOneLimb { get; set; }

        public bool LimbAtaxiaTwoLimbs { get; set; }

        public bool LimbAtaxiaAmputation { get; set; }

        public string LimbAtaxiaAmputationExplanation { get; set; }

        public bool SensoryNormal { get; set; }

        public bool SensoryMildToModerateLoss { get; set; }

        public bool SensoryTotalLoss { get; set; }

        public bool BestLanguageNoAphasia { get; set; }

        public bool BestLanguageMildToModerateAphasia { get; set; }

        public bool BestLanguageSevereAphasia { get; set; }

        public bool BestLanguageMute { get; set; }

        public bool DysarthriaNormal { get; set; }

        public bool DysarthriaMildToModerate { get; set; }

        public bool DysarthriaSevere { get; set; }

        /// <summary>
        /// Pairs with DysarthriaIntubatedExplanation, the only free-text column outside the
        /// amputation options.
        /// </summary>
        public bool DysarthriaIntubated { get; set; }

        public string DysarthriaIntubatedExplanation { get; set; }

        /// <summary>
        /// Last group, three options.
        /// </summary>
        public bool ExtAndInattentionNoAbnormality { get; set; }

        public bool ExtAndInattentionVisualOthers { get; set; }

        public bool ExtAndInattentionProfound { get; set; }
    }
}
