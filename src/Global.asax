<%@ Application Inherits="StrokeProtocol.Global" Language="C#" %>
