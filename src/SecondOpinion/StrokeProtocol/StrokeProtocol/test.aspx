<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="test.aspx.cs" Inherits="StrokeProtocol.test" %>
<%-- The section controls in test.aspx.designer.cs are left out: their Page_Load casts the page to _default. --%>
<!DOCTYPE html>
<html>
<head><title>test</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
  <mf:FormInputField ID="fldFirstName" runat="server">First name <asp:TextBox ID="txtFirstName" runat="server" /></mf:FormInputField>
  <mf:FormInputField ID="fldRegistration" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="Submit" OnClick="Button1_Click" />
</form>
</body>
</html>
