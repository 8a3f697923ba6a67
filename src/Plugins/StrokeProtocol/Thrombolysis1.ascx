<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Thrombolysis1.ascx.cs" Inherits="StrokeProtocol.Thrombolysis1" %>
<asp:HiddenField ID="hfDateFormat" runat="server" />
<asp:HiddenField ID="hfToLocalTime" runat="server" />
<asp:Panel ID="pnlRead" runat="server">
  <div>Treat: <asp:Label ID="lblTreat" runat="server" /></div>
  <div>Consultation: <asp:Label ID="lblConsultation" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
  <mf:FormInputField ID="fldTreatments" runat="server">Thrombolysis
    <asp:RadioButton ID="rbTreat" runat="server" GroupName="Treatment" Text="Treat" />
    <asp:RadioButton ID="rbDontTreat" runat="server" GroupName="Treatment" Text="Do Not Treat" /></mf:FormInputField>
  <mf:FormInputField ID="fldReferralBody" runat="server">Consultation <asp:Label ID="lblScale" runat="server" /><br />
    <asp:TextBox ID="txtBody" runat="server" TextMode="MultiLine" Rows="6" Columns="60" />
    <ajaxToolkit:HtmlEditorExtender ID="heeBody" runat="server" TargetControlID="txtBody" /></mf:FormInputField>
</asp:Panel>
