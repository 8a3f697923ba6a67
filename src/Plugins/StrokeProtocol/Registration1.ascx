<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Registration1.ascx.cs" Inherits="StrokeProtocol.Registration1" %>
<asp:HiddenField ID="hidExistingPatientID" runat="server" />
<asp:HiddenField ID="hCompUTCtxtLastSeenWell" runat="server" />
<asp:HiddenField ID="hCompUTCtxtArrivalAtED" runat="server" />
<asp:HiddenField ID="hCompUTCtxtCTHead" runat="server" />
<asp:HiddenField ID="hCompUTCtxtConsultBegan" runat="server" />
<asp:HiddenField ID="hfDateFormat" runat="server" />
<asp:HiddenField ID="hfToLocalTime" runat="server" />
<asp:Panel ID="pnlRead" runat="server">
  <div>Site: <asp:Label ID="lblSiteName" runat="server" /></div>
  <div>First name: <asp:Label ID="lblFirstName" runat="server" /></div>
  <div>Last name: <asp:Label ID="lblLastName" runat="server" /></div>
  <div>Patient ID: <asp:Label ID="lblVisibleID" runat="server" /></div>
  <div>Date of birth: <asp:Label ID="lblDateOfBirth" runat="server" /></div>
  <div>Age: <asp:Label ID="lblAge" runat="server" /></div>
  <div>Gender: <asp:Label ID="lblGender" runat="server" /></div>
  <div>Handedness: <asp:Label ID="lblHandedness" runat="server" /></div>
  <div>Weight: <asp:Label ID="lblWeight" runat="server" /></div>
  <div>Woke with symptoms: <asp:Label ID="lblWokeWithSymptoms" runat="server" /></div>
  <div>Onset witnessed: <asp:Label ID="lblOnsetWitnessed" runat="server" /></div>
  <div>Last seen well: <asp:Label ID="lblLastSeenWell" runat="server" /></div>
  <div>Arrival at ED: <asp:Label ID="lblArrivalAtED" runat="server" /></div>
  <div>CT head: <asp:Label ID="lblCTHead" runat="server" /></div>
  <div>Consult began: <asp:Label ID="lblConsultBegan" runat="server" /></div>
  <div>Referral ID: <asp:Label ID="lblReferralID" runat="server" /></div>
  <div>Referral: <asp:Label ID="lblReferralBody" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
  <table><tr id="trSites" runat="server"><td><div id="fldlstSites" runat="server">
    <mf:FormInputField ID="fldSiteName" runat="server">Site <asp:DropDownList ID="lstSites" runat="server" DataTextField="Name" DataValueField="SiteID" onchange="siteChanged(this)" /></mf:FormInputField>
  </div></td></tr></table>
  <mf:FormInputField ID="fldFirstName" runat="server">First name <asp:TextBox ID="txtFirstName" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLastName" runat="server">Last name <asp:TextBox ID="txtLastName" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldVisibleID" runat="server">Patient ID <asp:TextBox ID="txtVisibleID" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldDateOfBirth" runat="server">Date of birth (<span class="dfmt">MM/dd/yyyy</span>) <asp:TextBox ID="txtDateOfBirth" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldAge" runat="server">Age <asp:TextBox ID="txtAge" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldGender" runat="server">Gender
    <asp:RadioButton ID="rbMale" runat="server" GroupName="Gender" Text="Male" />
    <asp:RadioButton ID="rbFemale" runat="server" GroupName="Gender" Text="Female" /></mf:FormInputField>
  <mf:FormInputField ID="fldHandedness" runat="server">Handedness
    <asp:RadioButton ID="rbRight" runat="server" GroupName="Handedness" Text="Right" />
    <asp:RadioButton ID="rbLeft" runat="server" GroupName="Handedness" Text="Left" />
    <asp:RadioButton ID="rbUnknown" runat="server" GroupName="Handedness" Text="Unknown" /></mf:FormInputField>
  <mf:FormInputField ID="fldWeight" runat="server">Weight <asp:TextBox ID="txtWeight" runat="server" />
    <asp:RadioButton ID="rbWeightLBS" runat="server" GroupName="WeightUnit" Text="lbs" Checked="true" />
    <asp:RadioButton ID="rbWeightKGS" runat="server" GroupName="WeightUnit" Text="kg" />
    <asp:Label ID="lblWeightOpposite" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldWokeWithSymptoms" runat="server">Woke with symptoms
    <asp:RadioButton ID="rbWWSYes" runat="server" GroupName="WokeWithSymptoms" Text="Yes" />
    <asp:RadioButton ID="rbWWSNo" runat="server" GroupName="WokeWithSymptoms" Text="No" /></mf:FormInputField>
  <mf:FormInputField ID="fldOnsetWitnessed" runat="server">Onset witnessed
    <asp:RadioButton ID="rbOWYes" runat="server" GroupName="OnsetWitnessed" Text="Yes" />
    <asp:RadioButton ID="rbOWNo" runat="server" GroupName="OnsetWitnessed" Text="No" /></mf:FormInputField>
  <mf:FormInputField ID="fldLastSeenWell" runat="server">Last seen well (<span class="dfmt">MM/dd/yyyy</span> HH:mm) <asp:TextBox ID="txtLastSeenWell" runat="server" /> <asp:Label ID="lblTimeZone1" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldArrivalAtED" runat="server">Arrival at ED (<span class="dfmt">MM/dd/yyyy</span> HH:mm) <asp:TextBox ID="txtArrivalAtED" runat="server" /> <asp:Label ID="lblTimeZone2" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldCTHead" runat="server">CT head (<span class="dfmt">MM/dd/yyyy</span> HH:mm) <asp:TextBox ID="txtCTHead" runat="server" /> <asp:Label ID="lblTimeZone4" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldConsultBegan" runat="server">Consult began (<span class="dfmt">MM/dd/yyyy</span> HH:mm) <asp:TextBox ID="txtConsultBegan" runat="server" /> <asp:Label ID="lblTimeZone3" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldReferralID" runat="server">Referral ID <asp:TextBox ID="txtReferralID" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldReferralBody" runat="server">Referral <asp:Label ID="lblScale" runat="server" /><br />
    <asp:TextBox ID="txtBody" runat="server" TextMode="MultiLine" Rows="6" Columns="60" />
    <ajaxToolkit:HtmlEditorExtender ID="heeBody" runat="server" TargetControlID="txtBody" /></mf:FormInputField>
</asp:Panel>
<div class="matchedPatients" style="display:none">
  <p>Matching patients already exist at this site. Choose one to start the protocol for that patient:</p>
  <asp:ListView ID="lstvMatchedPatients" runat="server">
    <LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
    <ItemTemplate><li><%# Server.HtmlEncode((string)Eval("FirstName")) %> <%# Server.HtmlEncode((string)Eval("LastName")) %>, patient ID <%# Server.HtmlEncode((string)Eval("VisibleID")) %>
      <a href="#" onclick="return chooseMatchedPatient(<%# Eval("PatientID") %>);">Use this patient</a></li></ItemTemplate>
  </asp:ListView>
  <asp:Button ID="btnNewPatient" runat="server" OnClick="btnNewPatient_Click" style="display:none" />
</div>
<script type="text/javascript">
  function launchMatchedPatients() { $('.matchedPatients').show(); }
  function chooseMatchedPatient(id) {
    document.getElementById('<%= hidExistingPatientID.ClientID %>').value = id;
    document.getElementById('<%= btnNewPatient.ClientID %>').click();
    return false;
  }
  function siteChanged(list) {
    var df = $(list.options[list.selectedIndex]).attr('data-dateformat');
    if (df) { $('#hfDateFormat').val(df); $('.dfmt').text(df); }
  }
</script>
