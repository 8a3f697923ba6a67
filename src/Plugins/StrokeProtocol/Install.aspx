<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Install.aspx.cs" Inherits="StrokeProtocol.Install" %>
<!DOCTYPE html>
<html>
<head><title>Install StrokeProtocol</title></head>
<body>
<form id="form1" runat="server">
  <p>The StrokeProtocol plug-in is installed.</p>
</form>
</body>
</html>
