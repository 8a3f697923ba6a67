<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LabsAndInvestigations1.ascx.cs" Inherits="StrokeProtocol.LabsAndInvestigations1" %>
<asp:HiddenField ID="hfDateFormat" runat="server" />
<asp:HiddenField ID="hfToLocalTime" runat="server" />
<asp:Panel ID="pnlRead" runat="server">
  <div>Glucose: <asp:Label ID="lblLAIGlucose" runat="server" /></div>
  <div>Hemoglobin: <asp:Label ID="lblLAIHemoglobin" runat="server" /></div>
  <div>Platelets: <asp:Label ID="lblLAIPlatelets" runat="server" /></div>
  <div>INR: <asp:Label ID="lblLAIINR" runat="server" /></div>
  <div>PTT: <asp:Label ID="lblLAIPTT" runat="server" /></div>
  <div>WBC: <asp:Label ID="lblLAIWBC" runat="server" /></div>
  <div>Creatinine: <asp:Label ID="lblLAICreatinine" runat="server" /></div>
  <div>Other: <asp:Label ID="lblLAIOther" runat="server" /></div>
  <div>CT scan: <asp:Label ID="lblLAICTScan" runat="server" /> <asp:Label ID="lblLAICTScanInfo" runat="server" /></div>
  <div>ECG: <asp:Label ID="lblLAIECG" runat="server" /> <asp:Label ID="lblLAIECGInfo" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
  <mf:FormInputField ID="fldLAIGlucose" runat="server">Glucose <asp:TextBox ID="txtLAIGlucose" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAIHemoglobin" runat="server">Hemoglobin <asp:TextBox ID="txtLAIHemoglobin" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAIPlatelets" runat="server">Platelets <asp:TextBox ID="txtLAIPlatelets" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAIINR" runat="server">INR <asp:TextBox ID="txtLAIINR" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAIPTT" runat="server">PTT <asp:TextBox ID="txtLAIPTT" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAIWBC" runat="server">WBC <asp:TextBox ID="txtLAIWBC" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAICreatinine" runat="server">Creatinine <asp:TextBox ID="txtLAICreatinine" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAIOther" runat="server">Other <asp:TextBox ID="txtLAIOther" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAICTScan" runat="server">CT scan
    <asp:RadioButton ID="rbLAICTSCanHemorrhage" runat="server" GroupName="CTScan" Text="Hemorrhage" />
    <asp:RadioButton ID="rbLAICTScanEarly" runat="server" GroupName="CTScan" Text="Early ischemic changes" />
    <asp:RadioButton ID="rbLAICTScanHyper" runat="server" GroupName="CTScan" Text="Hyperdense artery sign" />
    <asp:RadioButton ID="rbLAICTScanOld" runat="server" GroupName="CTScan" Text="Old/remote ischemia" />
    <asp:RadioButton ID="rbLAICTScanOther" runat="server" GroupName="CTScan" Text="Other" />
    additional information <asp:TextBox ID="txtLAICTScanAddInfo" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldLAIECG" runat="server">ECG
    <asp:RadioButton ID="rbLAIECGNSR" runat="server" GroupName="ECG" Text="Normal sinus rhythm" />
    <asp:RadioButton ID="rbLAIECGAFib" runat="server" GroupName="ECG" Text="Atrial fibrillation" />
    <asp:RadioButton ID="rbLAIECGAFlut" runat="server" GroupName="ECG" Text="Atrial flutter" />
    <asp:RadioButton ID="rbLAIECGIC" runat="server" GroupName="ECG" Text="Ischemic changes" />
    <asp:RadioButton ID="rbLAIECGOther" runat="server" GroupName="ECG" Text="Other" />
    additional information <asp:TextBox ID="txtLAIECGAddInfo" runat="server" /></mf:FormInputField>
</asp:Panel>
