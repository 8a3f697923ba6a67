<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="StrokeProtocol._default" ValidateRequest="false" EnableEventValidation="false" %>
<%-- Event validation is off: Mono's RadioButton validates every group on postback, and a group left unchosen fails it. --%>
<%@ Register Src="~/Plugins/StrokeProtocol/Registration1.ascx" TagPrefix="sp" TagName="Registration" %>
<%@ Register Src="~/Plugins/StrokeProtocol/MedicalHistory1.ascx" TagPrefix="sp" TagName="MedicalHistory" %>
<%@ Register Src="~/Plugins/StrokeProtocol/Examination1.ascx" TagPrefix="sp" TagName="Examination" %>
<%@ Register Src="~/Plugins/StrokeProtocol/LabsAndInvestigations1.ascx" TagPrefix="sp" TagName="LabsAndInvestigations" %>
<%@ Register Src="~/Plugins/StrokeProtocol/Contraindications.ascx" TagPrefix="sp" TagName="Contraindications" %>
<%@ Register Src="~/Plugins/StrokeProtocol/NIHSS.ascx" TagPrefix="sp" TagName="NIHSS" %>
<%@ Register Src="~/Plugins/StrokeProtocol/Thrombolysis1.ascx" TagPrefix="sp" TagName="Thrombolysis" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Stroke Protocol</title>
  <link id="cssStyles" runat="server" rel="stylesheet" href="data:text/css,.formInputError{color:red;display:block}.formInputFieldError{border-left:3px solid red;padding-left:4px}" />
  <script src="/lib/jquery/jquery.min.js"></script>
  <script type="text/javascript">$(function () { $('.dfmt').text($('#hfDateFormat').val()); });</script>
</head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
  <input type="hidden" runat="server" id="hidIsEditing" />
  <asp:HiddenField ID="serverCurTime" runat="server" ClientIDMode="Static" />
  <asp:HiddenField ID="ArrivalAtED" runat="server" ClientIDMode="Static" />
  <asp:HiddenField ID="SeenWellTime" runat="server" ClientIDMode="Static" />
  <asp:HiddenField ID="isNew" runat="server" />
  <asp:HiddenField ID="hidReferralID" runat="server" />
  <asp:HiddenField ID="hidPatientID" runat="server" />
  <asp:HiddenField ID="hidDocumentID" runat="server" />
  <asp:HiddenField ID="hfDateFormat" runat="server" Value="MM/dd/yyyy" />
  <asp:HiddenField ID="hfToLocalTime" runat="server" />
  <table><tr>
    <td>Time: <asp:Label ID="lblCurTime" runat="server" CssClass="lblCurTime" /></td>
    <td>Since last seen well: <asp:Label ID="lblSinceSeenWell" runat="server" CssClass="lblSinceSeenWell" /></td>
    <td>Since arrival at ED: <asp:Label ID="lblSinceEDArrival" runat="server" CssClass="lblSinceEDArrival" /></td>
    <td class="tdThrombolysisStatus"><asp:Label ID="lblTreatDontTreat" runat="server" Text="Thrombolysis:" /> <asp:Label ID="lblThrombolysisStatus" runat="server" CssClass="lblThrombolysisStatus" /></td>
  </tr></table>
  <div>
    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
    <asp:Button ID="btnEdit" runat="server" Text="Edit" OnClick="btnEdit_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
    <asp:Button ID="btnSendNotification" runat="server" Text="Send notification" OnClientClick="parent.nEmail(document.getElementById('hidReferralID').value, 'ReferralReady', ''); return false;" />
    <asp:LinkButton ID="lnkPrintReport" runat="server" Text="Print report" OnClientClick="window.print(); return false;" />
  </div>
  <asp:Panel ID="pnlNewPat" runat="server">
    <h3>Registration</h3>
    <sp:Registration ID="RegistrationCNewPat" runat="server" />
  </asp:Panel>
  <asp:Panel ID="pnlHasPat" runat="server">
    <h3 aria-controls="divRegistrationC">Registration</h3>
    <div id="divRegistrationC"><sp:Registration ID="RegistrationC" runat="server" /></div>
    <h3 aria-controls="divMedicalHistoryC">Medical history</h3>
    <div id="divMedicalHistoryC"><sp:MedicalHistory ID="MedicalHistoryC" runat="server" /></div>
    <h3 aria-controls="divExaminationC">Examination</h3>
    <div id="divExaminationC"><sp:Examination ID="ExaminationC" runat="server" /></div>
    <h3 aria-controls="divLabsAndInvestigationsC">Labs and investigations</h3>
    <div id="divLabsAndInvestigationsC"><sp:LabsAndInvestigations ID="LabsAndInvestigationsC" runat="server" /></div>
    <h3 aria-controls="divContraindicationsC">Contraindications</h3>
    <div id="divContraindicationsC"><sp:Contraindications ID="ContraindicationsC" runat="server" /></div>
    <h3 aria-controls="divNIHSSC">NIH stroke scale</h3>
    <div id="divNIHSSC"><sp:NIHSS ID="NIHSSC" runat="server" /></div>
    <h3 aria-controls="divThrombolysisC">Thrombolysis</h3>
    <div id="divThrombolysisC"><sp:Thrombolysis ID="ThrombolysisC" runat="server" /></div>
  </asp:Panel>
</form>
</body>
</html>
