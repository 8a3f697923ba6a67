using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace StrokeProtocol
{
    /// <summary>
    /// Entity for one medical history form, stored in the table named in the attribute. The class
    /// name, the table name and the DbContext property MedicalHisotries all use this spelling.
    /// Renaming one without the others breaks the mapping or its callers. MedicalHisotryID is the
    /// key. DocumentID is a non-nullable int, so a row created without setting it stores 0 rather
    /// than null. Every symptom, medication, risk factor and confounder flag is an independent
    /// bool, and nothing here keeps related flags exclusive. For example, SideOfSymptRight,
    /// SideOfSymptLeft and SideOfSymptNA can all be true at once. Because a bool defaults to false,
    /// an unset flag cannot be told apart from an explicit "no". String members may be null when
    /// the form field was never filled. Serializable requires every member to be serializable. All
    /// current members are bools, ints or strings; adding a member of a non-serializable type would
    /// make serializing an instance fail.
    /// </summary>
    [Table("medicalhisotry")]
    [Serializable]
    public class MedicalHisotry
    {
        /// <summary>
        /// Gets and sets medical history ID
        /// </summary>
        /// <value>ID</value>
        [Key]
        public int MedicalHisotryID { get; set; }

        /// <summary>
        /// Gets and sets linked document ID
        /// </summary>
        /// <value>ID</value>
        public int DocumentID { get; set; }

        /// <summary>
        /// Gets and sets chief complaint
        /// </summary>
        /// <value>chief complaint</value>
        public string ChiefComplaint { get; set; }

        /// <summary>
        /// Gets and sets aphasia
        /// </summary>
        /// <value>aphasia</value>
        public bool Aphasia { get; set; }
        
        /// <summary>
        /// Gets and sets dysarthria
        /// </summary>
        /// <value>dysarthria</value>
        public bool Dysarthria { get; set; }
        
        /// <summary>
        /// Gets and sets neglect, extinction
        /// </summary>
        /// <value>neglect, extinction</value>
        public bool NeglectExtinction { get; set; }
        
        /// <summary>
        /// Gets and sets cognitive changes
        /// </summary>
        /// <value>cognitive changes</value>
        public bool CognitiveChanges { get; set; }
        
        /// <summary>
        /// Gets and sets weak arm
        /// </summary>
        /// <value>weak arm</value>
        public bool WeakArm { get; set; }
        
        /// <summary>
        /// Gets and sets weak face
        /// </summary>
        /// <value>weak face</value>
        public bool WeakFace { get; set; }
        
        /// <summary>
        /// Gets and sets weak leg
        /// </summary>
        /// <value>weak leg</value>
        public bool WeakLeg { get; set; }
        
        /// <summary>
        /// Gets and sets sense hemibody loss
        /// </summary>
        /// <value>sense hemibody loss</value>
        public bool SenseLossHemibody { get; set; }
        
        /// <summary>
        /// Gets and sets sense partial loss
        /// </summary>
        /// <value>sense partial loss</value>
        public bool SenseLossPartial { get; set; }
        
        /// <summary>
        /// Gets and sets visual loss monocular
        /// </summary>
        /// <value>visual loss monocular</value>
        public bool VisualLossMonocular { get; set; }
        
        /// <summary>
        /// Gets and sets visual loss binocular
        /// </summary>
        /// <value>visual loss binocular</value>
        public bool VisualLossBinocular { get; set; }
        
        /// <summary>
        /// Gets and sets side of symptoms right
        /// </summary>
        /// <value>side of symptoms right</value>
        public bool SideOfSymptRight { get; set; }
        
        /// <summary>
        /// Gets and sets side of symptoms left
        /// </summary>
        /// <value>side of symptoms left</value>
        public bool SideOfSymptLeft { get; set; }
        
        /// <summary>
        /// Gets and sets side of symptoms N/A
        /// </summary>
        /// <value>side of symptoms N/A</value>
        public bool SideOfSymptNA { get; set; }
        
        /// <summary>
        /// Gets and sets type of antiplatelets - acetyl salicylic acid
        /// </summary>
        /// <value>acetyl salicylic acid</value>
        public bool AntiplateletASA { get; set; }
        
        /// <summary>
        /// Gets and sets type of antiplatelets - clopidogrel
        /// </summary>
        /// <value>clopidogrel</value>
        public bool AntiplateletClopidogrel { get; set; }
        
        /// <summary>
        /// Gets and sets type of antiplatelets - dipyridamole
        /// </summary>
        /// <value>dipyridamole</value>
        public bool AntiplateletDipyridamole { get; set; }
        
        /// <summary>
        /// Gets and sets type of antiplatelets - other
        /// </summary>
        /// <value>other</value>
        public bool AntiplateletOther { get; set; }
        
        /// <summary>
        /// Gets and sets type of anticoagulants - warfarin
        /// </summary>
        /// <value>warfarin</value>
        public bool AnticoagulantWarfarin { get; set; }
        
        /// <summary>
        /// Gets and sets type of anticoagulants - LMWH
        /// </summary>
        /// <value>LMWH</value>
        public bool AnticoagulantLMWH { get; set; }
        
        /// <summary>
        /// Gets and sets type of anticoagulants - dabigatran
        /// </summary>
        /// <value>dabigatran</value>
        public bool AnticoagulantDabigatran { get; set; }
        
        /// <summary>
        /// Gets and sets type of anticoagulants - Rivaroxaban
        /// </summary>
        /// <value>Rivaroxaban</value>
        public bool AnticoagulantRivaroxaban { get; set; }
        
        /// <summary>
        /// Gets and sets type of anticoagulants - apixaban
        /// </summary>
        /// <value>apixaban</value>
        public bool AnticoagulantApixaban { get; set; }
        
        /// <summary>
        /// Gets and sets type of anticoagulants - other
        /// </summary>
        /// <value>other</value>
        public bool AnticoagulantOther { get; set; }
        
        /// <summary>
        /// Gets and sets type of antihypertensive
        /// </summary>
        /// <value>antihypertensive</value>
        public string Antihypertensive { get; set; }
        
        /// <summary>
        /// Gets and sets type of static cholesterol
        /// </summary>
        /// <value>static cholesterol</value>
        public string StaticCholest { get; set; }
        
        /// <summary>
        /// Gets and sets type of antidiabetic
        /// </summary>
        /// <value>antidiabetic</value>
        public string Antidiabetic { get; set; }
        
        /// <summary>
        /// Gets and sets oral contraceptives/hormone replacement
        /// </summary>
        /// <value>oral contraceptives/hormone replacement</value>
        public bool OCPHormoneReplacement { get; set; }
        
        /// <summary>
        /// Gets and sets allergies
        /// </summary>
        /// <value>allergies</value>
        public string Allergies { get; set; }
        
        /// <summary>
        /// Gets and sets other medications
        /// </summary>
        /// <value>other medications</value>
        public string OtherMeds { get; set; }
        
        /// <summary>
        /// Gets and sets past stroke
        /// </summary>
        /// <value>past stroke</value>
        public bool VascRskFactPastStroke { get; set; }
        
        /// <summary>
        /// Gets and sets past MI/coronary artery disease
        /// </summary>
        /// <value>past MI/coronary artery disease</value>
        public bool VascRskFactPastMICoronDis { get; set; }
        
        /// <summary>
        /// Gets and sets HTN
        /// </summary>
        /// <value>HTN</value>
        public bool VascRskFactHTN { get; set; }
        
        /// <summary>
        /// Gets and sets dyslipidemia
        /// </summary>
        /// <value>dyslipidemia</value>
        public bool VascRskFactDyslipidemia { get; set; }
        
        /// <summary>
        /// Gets and sets diabetes
        /// </summary>
        /// <value>diabetes</value>
        public bool VascRskFactDiabetes { get; set; }
        
        /// <summary>
        /// Gets and sets smoking
        /// </summary>
        /// <value>smoking</value>
        public bool VascRskFactSmoking { get; set; }
        
        /// <summary>
        /// Gets and sets atrial fib
        /// </summary>
        /// <value>atrial fib</value>
        public bool VascRskFactAtrialFib { get; set; }
        
        /// <summary>
        /// Gets and sets valvular heart disease
        /// </summary>
        /// <value>valvular heart disease</value>
        public bool VascRskFactValvHrtDis { get; set; }
        
        /// <summary>
        /// Gets and sets peripheral vascular disease
        /// </summary>
        /// <value>peripheral vascular disease</value>
        public bool VascRskFactPeriphVascDis { get; set; }
        
        /// <summary>
        /// Gets and sets recent neck trauma
        /// </summary>
        /// <value>recent neck trauma</value>
        public bool VascRskFactRecNeckTraum { get; set; }
        
        /// <summary>
        /// Gets and sets current OCP/hormone treatment
        /// </summary>
        /// <value>current OCP/hormone treatment</value>
        public bool VascRskFactCurOCPHormone { get; set; }
        
        /// <summary>
        /// Gets and sets migraine with aura (hemiplegic)
        /// </summary>
        /// <value>migraine with aura (hemiplegic)</value>
        public bool VascRskFactMigraineWithAura { get; set; }
        
        /// <summary>
        /// Gets and sets history of seizure
        /// </summary>
        /// <value>history of seizure</value>
        public bool PotConfSeizureHistory { get; set; }
        
        /// <summary>
        /// Gets and sets history of migraine with prolonged/simple aura
        /// </summary>
        /// <value>history of migraine with prolonged/simple aura</value>
        public bool PotConfMigrainWithProSimAura { get; set; }
        
        /// <summary>
        /// Gets and sets previous symptomatic brain lesion
        /// </summary>
        /// <value>previous symptomatic brain lesion</value>
        public bool PotConfPrevSympoBrainLesion { get; set; }
        
        /// <summary>
        /// Gets and sets history of simulation or psychogenic symptoms
        /// </summary>
        /// <value>history of simulation or psychogenic symptoms</value>
        public bool PotConfHistSimPsychogenSympt { get; set; }
        
        /// <summary>
        /// Gets and sets other history
        /// </summary>
        /// <value>other history</value>
        public string OtherHistory { get; set; }
    }
}
