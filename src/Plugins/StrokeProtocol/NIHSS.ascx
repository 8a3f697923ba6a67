<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="NIHSS.ascx.cs" Inherits="StrokeProtocol.NIHSS" %>
<asp:HiddenField ID="hCompUTCtxtDateAdministered" runat="server" />
<asp:HiddenField ID="hfDateFormat" runat="server" Value="MM/dd/yyyy" />
<asp:HiddenField ID="hfToLocalTime" runat="server" />
<asp:Panel ID="pnlRead" runat="server" CssClass="nihssRead">
  <div>Date administered: <asp:Label ID="lblDateAdministered" runat="server" /></div>
  <div>Administered by: <asp:Label ID="lblSubmittedByUser2" runat="server" /></div>
  <div>1a. Level of consciousness: <asp:Label ID="lblLevelOfCons" runat="server" /></div>
  <div>1b. LOC questions: <asp:Label ID="lblLOCQuestions" runat="server" /></div>
  <div>1c. LOC commands: <asp:Label ID="lblLOCCommands" runat="server" /></div>
  <div>2. Best gaze: <asp:Label ID="lblBestGaze" runat="server" /></div>
  <div>3. Visual: <asp:Label ID="lblVisual" runat="server" /></div>
  <div>4. Facial palsy: <asp:Label ID="lblFacialPalsy" runat="server" /></div>
  <div>5a. Motor arm, left: <asp:Label ID="lblMotorArmLeft" runat="server" /></div>
  <div>5b. Motor arm, right: <asp:Label ID="lblMotorArmRight" runat="server" /></div>
  <div>6a. Motor leg, left: <asp:Label ID="lblMotorLegLeft" runat="server" /></div>
  <div>6b. Motor leg, right: <asp:Label ID="lblMotorLegRight" runat="server" /></div>
  <div>7. Limb ataxia: <asp:Label ID="lblLimbAtaxia" runat="server" /></div>
  <div>8. Sensory: <asp:Label ID="lblSensory" runat="server" /></div>
  <div>9. Best language: <asp:Label ID="lblBestLanguage" runat="server" /></div>
  <div>10. Dysarthria: <asp:Label ID="lblDysarthria" runat="server" /></div>
  <div>11. Extinction and inattention: <asp:Label ID="lblExtinction" runat="server" /></div>
  <div>Total score: <asp:Label ID="lblTotalScore2" runat="server" CssClass="nihssTotal2" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server" CssClass="nihssEdit">
  <asp:Button ID="btnLaunchNIHSSPopout" runat="server" Text="Open the NIHSS in a new window" OnClientClick="return launchNIHSSPopout();" />
  <asp:Button ID="btnLaunchNIHSSPopoutVideo" runat="server" Text="Open the NIHSS in a new window (beside the video)" OnClientClick="return launchNIHSSPopout();" />
  <mf:FormInputField ID="fldDateAdministered" runat="server">Date administered (<span class="dfmt">MM/dd/yyyy</span> HH:mm) <asp:TextBox ID="txtDateAdministered" runat="server" /> <asp:Label ID="lblTimeZone1" runat="server" /></mf:FormInputField>
  <div>Administered by: <asp:Label ID="lblSubmittedByUser" runat="server" /></div>
  <fieldset><legend>1a. Level of consciousness</legend>
    <asp:RadioButton ID="radConsciousness0" runat="server" GroupName="LOC" data-NIHSScore="0" Text="0 = Alert; keenly responsive" /><br />
    <asp:RadioButton ID="radConsciousness1" runat="server" GroupName="LOC" data-NIHSScore="1" Text="1 = Not alert; but arousable by minor stimulation" /><br />
    <asp:RadioButton ID="radConsciousness2" runat="server" GroupName="LOC" data-NIHSScore="2" Text="2 = Not alert; requires repeated stimulation to attend" /><br />
    <asp:RadioButton ID="radConsciousness3" runat="server" GroupName="LOC" data-NIHSScore="3" Text="3 = Responds only with reflex motor or autonomic effects, or totally unresponsive" /></fieldset>
  <fieldset><legend>1b. LOC questions</legend>
    <asp:RadioButton ID="radLocQuestions0" runat="server" GroupName="LOCQuestions" data-NIHSScore="0" Text="0 = Answers both questions correctly" /><br />
    <asp:RadioButton ID="radLocQuestions1" runat="server" GroupName="LOCQuestions" data-NIHSScore="1" Text="1 = Answers one question correctly" /><br />
    <asp:RadioButton ID="radLocQuestions2" runat="server" GroupName="LOCQuestions" data-NIHSScore="2" Text="2 = Answers neither question correctly" /></fieldset>
  <fieldset><legend>1c. LOC commands</legend>
    <asp:RadioButton ID="radLocCommands0" runat="server" GroupName="LOCCommands" data-NIHSScore="0" Text="0 = Performs both tasks correctly" /><br />
    <asp:RadioButton ID="radLocCommands1" runat="server" GroupName="LOCCommands" data-NIHSScore="1" Text="1 = Performs one task correctly" /><br />
    <asp:RadioButton ID="radLocCommands2" runat="server" GroupName="LOCCommands" data-NIHSScore="2" Text="2 = Performs neither task correctly" /></fieldset>
  <fieldset><legend>2. Best gaze</legend>
    <asp:RadioButton ID="radBestGaze0" runat="server" GroupName="BestGaze" data-NIHSScore="0" Text="0 = Normal" /><br />
    <asp:RadioButton ID="radBestGaze1" runat="server" GroupName="BestGaze" data-NIHSScore="1" Text="1 = Partial gaze palsy" /><br />
    <asp:RadioButton ID="radBestGaze2" runat="server" GroupName="BestGaze" data-NIHSScore="2" Text="2 = Forced deviation" /></fieldset>
  <fieldset><legend>3. Visual</legend>
    <asp:RadioButton ID="radVisual0" runat="server" GroupName="Visual" data-NIHSScore="0" Text="0 = No visual loss" /><br />
    <asp:RadioButton ID="radVisual1" runat="server" GroupName="Visual" data-NIHSScore="1" Text="1 = Partial hemianopia" /><br />
    <asp:RadioButton ID="radVisual2" runat="server" GroupName="Visual" data-NIHSScore="2" Text="2 = Complete hemianopia" /><br />
    <asp:RadioButton ID="radVisual3" runat="server" GroupName="Visual" data-NIHSScore="3" Text="3 = Bilateral hemianopia (blind including cortical blindness)" /></fieldset>
  <fieldset><legend>4. Facial palsy</legend>
    <asp:RadioButton ID="radFacialPalsy0" runat="server" GroupName="FacialPalsy" data-NIHSScore="0" Text="0 = Normal symmetrical movements" /><br />
    <asp:RadioButton ID="radFacialPalsy1" runat="server" GroupName="FacialPalsy" data-NIHSScore="1" Text="1 = Minor paralysis" /><br />
    <asp:RadioButton ID="radFacialPalsy2" runat="server" GroupName="FacialPalsy" data-NIHSScore="2" Text="2 = Partial paralysis" /><br />
    <asp:RadioButton ID="radFacialPalsy3" runat="server" GroupName="FacialPalsy" data-NIHSScore="3" Text="3 = Complete paralysis of one or both sides" /></fieldset>
  <fieldset><legend>5a. Motor arm, left</legend>
    <asp:RadioButton ID="radMotorArmLeft0" runat="server" GroupName="MotorArmLeft" data-NIHSScore="0" Text="0 = No drift" /><br />
    <asp:RadioButton ID="radMotorArmLeft1" runat="server" GroupName="MotorArmLeft" data-NIHSScore="1" Text="1 = Drift" /><br />
    <asp:RadioButton ID="radMotorArmLeft2" runat="server" GroupName="MotorArmLeft" data-NIHSScore="2" Text="2 = Some effort against gravity" /><br />
    <asp:RadioButton ID="radMotorArmLeft3" runat="server" GroupName="MotorArmLeft" data-NIHSScore="3" Text="3 = No effort against gravity; limb falls" /><br />
    <asp:RadioButton ID="radMotorArmLeft4" runat="server" GroupName="MotorArmLeft" data-NIHSScore="4" Text="4 = No movement" /><br />
    <asp:RadioButton ID="radMotorArmLeftUn" runat="server" GroupName="MotorArmLeft" data-NIHSScore="0" Text="UN = Amputation or joint fusion, explain:" /> <asp:TextBox ID="txtMotorArmLeft" runat="server" /></fieldset>
  <fieldset><legend>5b. Motor arm, right</legend>
    <asp:RadioButton ID="radMotorArmRight0" runat="server" GroupName="MotorArmRight" data-NIHSScore="0" Text="0 = No drift" /><br />
    <asp:RadioButton ID="radMotorArmRight1" runat="server" GroupName="MotorArmRight" data-NIHSScore="1" Text="1 = Drift" /><br />
    <asp:RadioButton ID="radMotorArmRight2" runat="server" GroupName="MotorArmRight" data-NIHSScore="2" Text="2 = Some effort against gravity" /><br />
    <asp:RadioButton ID="radMotorArmRight3" runat="server" GroupName="MotorArmRight" data-NIHSScore="3" Text="3 = No effort against gravity; limb falls" /><br />
    <asp:RadioButton ID="radMotorArmRight4" runat="server" GroupName="MotorArmRight" data-NIHSScore="4" Text="4 = No movement" /><br />
    <asp:RadioButton ID="radMotorArmRightUn" runat="server" GroupName="MotorArmRight" data-NIHSScore="0" Text="UN = Amputation or joint fusion, explain:" /> <asp:TextBox ID="txtMotorArmRight" runat="server" /></fieldset>
  <fieldset><legend>6a. Motor leg, left</legend>
    <asp:RadioButton ID="radMotorLegLeft0" runat="server" GroupName="MotorLegLeft" data-NIHSScore="0" Text="0 = No drift" /><br />
    <asp:RadioButton ID="radMotorLegLeft1" runat="server" GroupName="MotorLegLeft" data-NIHSScore="1" Text="1 = Drift" /><br />
    <asp:RadioButton ID="radMotorLegLeft2" runat="server" GroupName="MotorLegLeft" data-NIHSScore="2" Text="2 = Some effort against gravity" /><br />
    <asp:RadioButton ID="radMotorLegLeft3" runat="server" GroupName="MotorLegLeft" data-NIHSScore="3" Text="3 = No effort against gravity" /><br />
    <asp:RadioButton ID="radMotorLegLeft4" runat="server" GroupName="MotorLegLeft" data-NIHSScore="4" Text="4 = No movement" /><br />
    <asp:RadioButton ID="radMotorLegLeftUn" runat="server" GroupName="MotorLegLeft" data-NIHSScore="0" Text="UN = Amputation or joint fusion, explain:" /> <asp:TextBox ID="txtMotorLegLeft" runat="server" /></fieldset>
  <fieldset><legend>6b. Motor leg, right</legend>
    <asp:RadioButton ID="radMotorLegRight0" runat="server" GroupName="MotorLegRight" data-NIHSScore="0" Text="0 = No drift" /><br />
    <asp:RadioButton ID="radMotorLegRight1" runat="server" GroupName="MotorLegRight" data-NIHSScore="1" Text="1 = Drift" /><br />
    <asp:RadioButton ID="radMotorLegRight2" runat="server" GroupName="MotorLegRight" data-NIHSScore="2" Text="2 = Some effort against gravity" /><br />
    <asp:RadioButton ID="radMotorLegRight3" runat="server" GroupName="MotorLegRight" data-NIHSScore="3" Text="3 = No effort against gravity" /><br />
    <asp:RadioButton ID="radMotorLegRight4" runat="server" GroupName="MotorLegRight" data-NIHSScore="4" Text="4 = No movement" /><br />
    <asp:RadioButton ID="radMotorLegRightUn" runat="server" GroupName="MotorLegRight" data-NIHSScore="0" Text="UN = Amputation or joint fusion, explain:" /> <asp:TextBox ID="txtMotorLegRight" runat="server" /></fieldset>
  <fieldset><legend>7. Limb ataxia</legend>
    <asp:RadioButton ID="radLimbAtaxia0" runat="server" GroupName="LimbAtaxia" data-NIHSScore="0" Text="0 = Absent" /><br />
    <asp:RadioButton ID="radLimbAtaxia1" runat="server" GroupName="LimbAtaxia" data-NIHSScore="1" Text="1 = Present in one limb" /><br />
    <asp:RadioButton ID="radLimbAtaxia2" runat="server" GroupName="LimbAtaxia" data-NIHSScore="2" Text="2 = Present in two limbs" /><br />
    <asp:RadioButton ID="radLimbAtaxiaUn" runat="server" GroupName="LimbAtaxia" data-NIHSScore="0" Text="UN = Amputation or joint fusion, explain:" /> <asp:TextBox ID="txtAtaxia" runat="server" /></fieldset>
  <fieldset><legend>8. Sensory</legend>
    <asp:RadioButton ID="radSensory0" runat="server" GroupName="Sensory" data-NIHSScore="0" Text="0 = Normal; no sensory loss" /><br />
    <asp:RadioButton ID="radSensory1" runat="server" GroupName="Sensory" data-NIHSScore="1" Text="1 = Mild-to-moderate sensory loss" /><br />
    <asp:RadioButton ID="radSensory2" runat="server" GroupName="Sensory" data-NIHSScore="2" Text="2 = Severe to total sensory loss" /></fieldset>
  <fieldset><legend>9. Best language</legend>
    <asp:RadioButton ID="radBestLanguage0" runat="server" GroupName="BestLanguage" data-NIHSScore="0" Text="0 = No aphasia; normal" /><br />
    <asp:RadioButton ID="radBestLanguage1" runat="server" GroupName="BestLanguage" data-NIHSScore="1" Text="1 = Mild-to-moderate aphasia" /><br />
    <asp:RadioButton ID="radBestLanguage2" runat="server" GroupName="BestLanguage" data-NIHSScore="2" Text="2 = Severe aphasia" /><br />
    <asp:RadioButton ID="radBestLanguage3" runat="server" GroupName="BestLanguage" data-NIHSScore="3" Text="3 = Mute, global aphasia" /></fieldset>
  <fieldset><legend>10. Dysarthria</legend>
    <asp:RadioButton ID="radDysarthria0" runat="server" GroupName="Dysarthria" data-NIHSScore="0" Text="0 = Normal" /><br />
    <asp:RadioButton ID="radDysarthria1" runat="server" GroupName="Dysarthria" data-NIHSScore="1" Text="1 = Mild-to-moderate dysarthria" /><br />
    <asp:RadioButton ID="radDysarthria2" runat="server" GroupName="Dysarthria" data-NIHSScore="2" Text="2 = Severe dysarthria" /><br />
    <asp:RadioButton ID="radDysarthriaUn" runat="server" GroupName="Dysarthria" data-NIHSScore="0" Text="UN = Intubated or other physical barrier, explain:" /> <asp:TextBox ID="txtDysarthria" runat="server" /></fieldset>
  <fieldset><legend>11. Extinction and inattention</legend>
    <asp:RadioButton ID="radExtinction0" runat="server" GroupName="Extinction" data-NIHSScore="0" Text="0 = No abnormality" /><br />
    <asp:RadioButton ID="radExtinction1" runat="server" GroupName="Extinction" data-NIHSScore="1" Text="1 = Inattention or extinction in one of the sensory modalities" /><br />
    <asp:RadioButton ID="radExtinction2" runat="server" GroupName="Extinction" data-NIHSScore="2" Text="2 = Profound hemi-inattention or extinction to more than one modality" /></fieldset>
  <div>Total score: <asp:Label ID="lblTotalScore" runat="server" CssClass="nihssTotal" /></div>
</asp:Panel>
<script type="text/javascript">
  function nihssTotals() {
    var t = 0, r = 0;
    $('.nihssEdit input:radio:checked').each(function () { t += +$(this).closest('[data-nihsscore]').attr('data-nihsscore') || 0; });
    $('.nihssRead [data-nihsscore]').each(function () { r += +$(this).attr('data-nihsscore') || 0; });
    $('.nihssTotal').text(t); $('.nihssTotal2').text(r);
  }
  $(function () { nihssTotals(); $('.nihssEdit input:radio').change(nihssTotals); });
  function launchNIHSSPopout() {
    window.Popout = window.open('<%= ResolveUrl("~/Plugins/StrokeProtocol/NIHSSPopout.aspx") %>?oid=' + $('#hidDocumentID').val(), 'NIHSSPopout', 'width=900,height=800,scrollbars=yes');
    return false;
  }
</script>
