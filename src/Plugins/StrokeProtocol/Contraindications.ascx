<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Contraindications.ascx.cs" Inherits="StrokeProtocol.Contraindications1" %>
<asp:HiddenField ID="hfDateFormat" runat="server" />
<asp:HiddenField ID="hfToLocalTime" runat="server" />
<asp:Panel ID="pnlRead" runat="server">
  <div>Contraindications: <asp:Label ID="lblContraindications" runat="server" /></div>
  <div>Relative contraindications: <asp:Label ID="lblRelContra" runat="server" /></div>
  <div>Other: <asp:Label ID="lblOtherContra" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
  <div>Contraindications</div>
  <asp:CheckBox ID="chkICHOnPlainCT" runat="server" Text="ICH on plain CT" /><br />
  <asp:CheckBox ID="chkSAHOnPlainCT" runat="server" Text="SAH on plain CT" /><br />
  <asp:CheckBox ID="chkBloodPressure" runat="server" Text="Blood pressure above 185/110 despite treatment" /><br />
  <asp:CheckBox ID="chkPlatelets" runat="server" Text="Platelets below 100 x 10^9/L" /><br />
  <asp:CheckBox ID="chkINR" runat="server" Text="INR above 1.7" /><br />
  <asp:CheckBox ID="chkNovelAnticoagulant" runat="server" Text="Novel anticoagulant taken within 48 hours" /><br />
  <asp:CheckBox ID="chkHistICHWithHighRiskRecurrance" runat="server" Text="History of ICH with high risk of recurrence" /><br />
  <asp:CheckBox ID="chkConfirmedStrokeWithin3Months" runat="server" Text="Confirmed stroke within 3 months" /><br />
  <asp:CheckBox ID="chkActiveInternalBleedingOrDisorder" runat="server" Text="Active internal bleeding or bleeding disorder" /><br />
  <asp:CheckBox ID="chkIntracranOrVascWithHist" runat="server" Text="Intracranial neoplasm or vascular malformation with history of hemorrhage" />
  <div>Relative contraindications</div>
  <asp:CheckBox ID="chkIntracranOrVascWithoutHist" runat="server" Text="Intracranial neoplasm or vascular malformation without history of hemorrhage" /><br />
  <asp:CheckBox ID="chkMajorSurgery" runat="server" Text="Major surgery or trauma within 14 days" /><br />
  <asp:CheckBox ID="chkMajorGIOrGU" runat="server" Text="Major GI or GU bleeding within 21 days" /><br />
  <asp:CheckBox ID="chkAPericarditisSABactEndocarditis" runat="server" Text="Acute pericarditis or subacute bacterial endocarditis" /><br />
  <asp:CheckBox ID="chkPregnancy" runat="server" Text="Pregnancy" /><br />
  <asp:CheckBox ID="chkMinorDeficits" runat="server" Text="Minor or rapidly improving deficits" />
  <mf:FormInputField ID="fldCTTOther" runat="server">Other <asp:TextBox ID="txtCTTOther" runat="server" /></mf:FormInputField>
</asp:Panel>
