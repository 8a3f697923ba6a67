<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NIHSSPopout.aspx.cs" Inherits="StrokeProtocol.NIHSSPopout" EnableEventValidation="false" %>
<%-- Event validation is off: Mono's RadioButton validates every group on postback, and a group left unchosen fails it. --%>
<%@ Register Src="~/Plugins/StrokeProtocol/NIHSS.ascx" TagPrefix="sp" TagName="NIHSS" %>
<!DOCTYPE html>
<html>
<head>
  <title>NIH stroke scale</title>
  <script src="/lib/jquery/jquery.min.js"></script>
  <script type="text/javascript">$(function () { $('.dfmt').text($('#NIHSSC_hfDateFormat').val()); });</script>
</head>
<body>
<form id="form1" runat="server">
  <input type="hidden" runat="server" id="hidIsEditing" />
  <asp:HiddenField ID="hfDateFormat" runat="server" Value="MM/dd/yyyy" />
  <asp:HiddenField ID="hfToLocalTime" runat="server" />
  <sp:NIHSS ID="NIHSSC" runat="server" />
  <asp:Button ID="btnSubmitNIHSSPopout" runat="server" Text="Submit" OnClick="btnSubmitNIHSSPopout_Click" />
</form>
</body>
</html>
