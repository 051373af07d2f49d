<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Popup.aspx.cs" Inherits="PresentationLayer.Permit.Popup" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Terms of use</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="lblTU" runat="server" /></p>
        <p><asp:Button ID="btnApply" runat="server" Text="I agree, apply for a permit" UseSubmitBehavior="false"
            OnClientClick="window.opener.location.href='ApplyPermit.aspx'; window.close(); return false;" /></p>
    </form>
</body>
</html>
