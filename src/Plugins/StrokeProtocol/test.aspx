<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="test.aspx.cs" Inherits="StrokeProtocol.test" ValidateRequest="false" EnableEventValidation="false" %>
<%@ Register Src="~/Plugins/StrokeProtocol/Registration1.ascx" TagPrefix="sp" TagName="Registration" %>
<%@ Register Src="~/Plugins/StrokeProtocol/MedicalHistory1.ascx" TagPrefix="sp" TagName="MedicalHistory" %>
<%@ Register Src="~/Plugins/StrokeProtocol/Examination1.ascx" TagPrefix="sp" TagName="Examination" %>
<%@ Register Src="~/Plugins/StrokeProtocol/LabsAndInvestigations1.ascx" TagPrefix="sp" TagName="LabsAndInvestigations" %>
<%@ Register Src="~/Plugins/StrokeProtocol/Contraindications.ascx" TagPrefix="sp" TagName="Contraindications" %>
<%@ Register Src="~/Plugins/StrokeProtocol/NIHSS.ascx" TagPrefix="sp" TagName="NIHSS" %>
<!DOCTYPE html>
<html>
<head><title>test</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
  <mf:FormInputField ID="fldFirstName" runat="server">First name <asp:TextBox ID="txtFirstName" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldRegistration" runat="server"><sp:Registration ID="RegistrationC" runat="server" /></mf:FormInputField>
  <sp:MedicalHistory ID="MedicalHistoryC" runat="server" />
  <sp:Examination ID="ExaminationC" runat="server" />
  <sp:LabsAndInvestigations ID="LabsAndInvestigationsC" runat="server" />
  <sp:Contraindications ID="ContraindicationsC" runat="server" />
  <sp:NIHSS ID="NIHSSC" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="Submit" OnClick="Button1_Click" />
</form>
</body>
</html>
