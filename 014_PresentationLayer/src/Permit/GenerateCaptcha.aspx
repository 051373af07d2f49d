<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GenerateCaptcha.aspx.cs" Inherits="PresentationLayer.Permit.GenerateCaptcha" %>
<html>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
