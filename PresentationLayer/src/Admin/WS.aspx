<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WS.aspx.cs" Inherits="PresentationLayer.Admin.WS" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>WS</title></head>
<body></body>
</html>
