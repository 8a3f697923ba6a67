<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MedicalHistory1.ascx.cs" Inherits="StrokeProtocol.MedicalHistory1" %>
<asp:HiddenField ID="hfDateFormat" runat="server" />
<asp:HiddenField ID="hfToLocalTime" runat="server" />
<asp:Panel ID="pnlRead" runat="server">
  <div>Chief complaint: <asp:Label ID="lblChiefComplaint" runat="server" /></div>
  <div>Cognition: <asp:Label ID="lblCognition" runat="server" /></div>
  <div>Weakness: <asp:Label ID="lblWeakness" runat="server" /></div>
  <div>Sensory loss: <asp:Label ID="lblSensoryLoss" runat="server" /></div>
  <div>Visual loss: <asp:Label ID="lblVisualLoss" runat="server" /></div>
  <div>Side of symptoms: <asp:Label ID="lblSideOfSymptoms" runat="server" /></div>
  <div>Antiplatelet: <asp:Label ID="lblMedAntiplatelet" runat="server" /></div>
  <div>Anticoagulant: <asp:Label ID="lblMedAnticoagulant" runat="server" /></div>
  <div>Antihypertensive: <asp:Label ID="lblMedAntihypertensive" runat="server" /></div>
  <div>Statin / cholesterol lowering: <asp:Label ID="lblMedStaticCholest" runat="server" /></div>
  <div>Antidiabetic: <asp:Label ID="lblMedAntidiabetic" runat="server" /></div>
  <div>OCP / hormone replacement: <asp:Label ID="lblMedOCPHormone" runat="server" /></div>
  <div>Allergies: <asp:Label ID="lblMedAllergies" runat="server" /></div>
  <div>Other medications: <asp:Label ID="lblMedOther" runat="server" /></div>
  <div>Vascular risk factors: <asp:Label ID="lblVRF" runat="server" /></div>
  <div>Potentially confusing history: <asp:Label ID="lblPC" runat="server" /></div>
  <div>Other history: <asp:Label ID="lblOH" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
  <mf:FormInputField ID="fldChiefComplaint" runat="server">Chief complaint <asp:TextBox ID="txtChiefComplaint" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldMCC" runat="server">Cognition
    <asp:CheckBox ID="chkAphasia" runat="server" Text="Aphasia" />
    <asp:CheckBox ID="chkDysarthria" runat="server" Text="Dysarthria" />
    <asp:CheckBox ID="chkNeglectExtinction" runat="server" Text="Neglect/extinction" />
    <asp:CheckBox ID="chkCogChanges" runat="server" Text="Cognitive changes" /></mf:FormInputField>
  <mf:FormInputField ID="fldWeakness" runat="server">Weakness
    <asp:CheckBox ID="chkArm" runat="server" Text="Arm" />
    <asp:CheckBox ID="chkFace" runat="server" Text="Face" />
    <asp:CheckBox ID="chkLeg" runat="server" Text="Leg" /></mf:FormInputField>
  <mf:FormInputField ID="fldSensLoss" runat="server">Sensory loss
    <asp:CheckBox ID="chkHemibody" runat="server" Text="Hemibody" />
    <asp:CheckBox ID="chkPartial" runat="server" Text="Partial" /></mf:FormInputField>
  <mf:FormInputField ID="fldVisLoss" runat="server">Visual loss
    <asp:CheckBox ID="chkMonocular" runat="server" Text="Monocular" />
    <asp:CheckBox ID="chkBinocular" runat="server" Text="Binocular" /></mf:FormInputField>
  <mf:FormInputField ID="fldSide" runat="server">Side of symptoms
    <asp:CheckBox ID="chkRight" runat="server" Text="Right" />
    <asp:CheckBox ID="chkLeft" runat="server" Text="Left" />
    <asp:CheckBox ID="chkNA" runat="server" Text="Not applicable" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedAntiplatelet" runat="server">Antiplatelet
    <asp:CheckBox ID="chkASA" runat="server" Text="ASA" />
    <asp:CheckBox ID="chkClopidogrel" runat="server" Text="Clopidogrel" />
    <asp:CheckBox ID="chkDipyridamole" runat="server" Text="Dipyridamole" />
    <asp:CheckBox ID="chkAntiplateletOther" runat="server" Text="Other antiplatelet" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedAnticoagulant" runat="server">Anticoagulant
    <asp:CheckBox ID="chkWarfarin" runat="server" Text="Warfarin" />
    <asp:CheckBox ID="chkLMWH" runat="server" Text="LMWH" />
    <asp:CheckBox ID="chkDabigatran" runat="server" Text="Dabigatran" />
    <asp:CheckBox ID="chkRivaroxaban" runat="server" Text="Rivaroxaban" />
    <asp:CheckBox ID="chkApixaban" runat="server" Text="Apixaban" />
    <asp:CheckBox ID="chkAnticoagulantOther" runat="server" Text="Other anticoagulant" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedAntihypertensive" runat="server">Antihypertensive <asp:TextBox ID="txtMedAntihypertensive" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedStatinCholest" runat="server">Statin / cholesterol lowering <asp:TextBox ID="txtMedStatinCholest" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedAntidiabetic" runat="server">Antidiabetic <asp:TextBox ID="txtMedAntidiabetic" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedOCPHormone" runat="server">OCP / hormone replacement
    <asp:RadioButton ID="chkMedOCPHormoneYes" runat="server" GroupName="OCPHormone" Text="Yes" />
    <asp:RadioButton ID="chkMedOCPHormoneNo" runat="server" GroupName="OCPHormone" Text="No" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedAllergies" runat="server">Allergies <asp:TextBox ID="txtMedAllergies" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldMedOther" runat="server">Other medications <asp:TextBox ID="txtMedOtherOther" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldVRF" runat="server">Vascular risk factors
    <asp:CheckBox ID="chkPastStroke" runat="server" Text="Past stroke/TIA" />
    <asp:CheckBox ID="chkPastMI" runat="server" Text="Past MI/coronary disease" />
    <asp:CheckBox ID="chkHTN" runat="server" Text="Hypertension" />
    <asp:CheckBox ID="chkDyslipidemia" runat="server" Text="Dyslipidemia" />
    <asp:CheckBox ID="chkDiabetes" runat="server" Text="Diabetes" />
    <asp:CheckBox ID="chkSmoking" runat="server" Text="Smoking" />
    <asp:CheckBox ID="chkAF" runat="server" Text="Atrial fibrillation" />
    <asp:CheckBox ID="chkVHD" runat="server" Text="Valvular heart disease" />
    <asp:CheckBox ID="chkPVD" runat="server" Text="Peripheral vascular disease" />
    <asp:CheckBox ID="chkRNT" runat="server" Text="Recent neck trauma" />
    <asp:CheckBox ID="chkCOHU" runat="server" Text="Current OCP/hormone use" />
    <asp:CheckBox ID="chkMWA" runat="server" Text="Migraine with aura" /></mf:FormInputField>
  <mf:FormInputField ID="fldPC" runat="server">Potentially confusing history
    <asp:CheckBox ID="chkPotConfSeizureHistory" runat="server" Text="Seizure history" />
    <asp:CheckBox ID="chkPotConfMigrainWithProSimAura" runat="server" Text="Migraine with prolonged or similar aura" />
    <asp:CheckBox ID="chkPotConfPrevSympoBrainLesion" runat="server" Text="Previous symptomatic brain lesion" />
    <asp:CheckBox ID="chkPotConfHistSimPsychogenSympt" runat="server" Text="History of similar psychogenic symptoms" /></mf:FormInputField>
  <mf:FormInputField ID="fldOH" runat="server">Other history <asp:TextBox ID="txtOH" runat="server" TextMode="MultiLine" /></mf:FormInputField>
</asp:Panel>
