<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Examination1.ascx.cs" Inherits="StrokeProtocol.Examination1" %>
<asp:HiddenField ID="hfDateFormat" runat="server" />
<asp:HiddenField ID="hfToLocalTime" runat="server" />
<asp:Panel ID="pnlRead" runat="server">
  <div>Blood pressure: <asp:Label ID="lblVSBP" runat="server" /></div>
  <div>Pulse: <asp:Label ID="lblVSPulse" runat="server" /></div>
  <div>Temperature: <asp:Label ID="lblVSTemp" runat="server" /></div>
  <div>Other neurological findings: <asp:Label ID="lblONF" runat="server" /></div>
  <div>Cardiac exam: <asp:Label ID="lblCardiacExam" runat="server" /> <asp:Label ID="lblCardiacExamInfo" runat="server" /></div>
  <div>Recent bruising or trauma: <asp:Label ID="lblRBT" runat="server" /></div>
  <div>Other relevant findings: <asp:Label ID="lblORF" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
  <mf:FormInputField ID="fldVS" runat="server">Blood pressure <asp:TextBox ID="txtVSBP" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldVSPulse" runat="server">Pulse <asp:TextBox ID="txtVSPulse" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldVSTemp" runat="server">Temperature <asp:TextBox ID="txtVSTemp" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldONF" runat="server">Other neurological findings <asp:TextBox ID="txtONF" runat="server" TextMode="MultiLine" /></mf:FormInputField>
  <mf:FormInputField ID="fldCE" runat="server">Cardiac exam
    <asp:RadioButton ID="rbCENormal" runat="server" GroupName="CardiacExam" Text="Normal" />
    <asp:RadioButton ID="rbCEAbnormal" runat="server" GroupName="CardiacExam" Text="Abnormal" />
    explain <asp:TextBox ID="txtCEExplain" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldRBT" runat="server">Recent bruising or trauma
    <asp:RadioButton ID="rbRBTPresent" runat="server" GroupName="BruisingTrauma" Text="Present" />
    <asp:RadioButton ID="rbRBTAbsent" runat="server" GroupName="BruisingTrauma" Text="Absent" /></mf:FormInputField>
  <mf:FormInputField ID="fldORF" runat="server">Other relevant findings <asp:TextBox ID="txtORF" runat="server" TextMode="MultiLine" /></mf:FormInputField>
</asp:Panel>
