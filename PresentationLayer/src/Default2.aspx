<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default2.aspx.cs" Inherits="PresentationLayer.Default2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Abnormal Load Permit System</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtEmail" runat="server" />
    </form>
</body>
</html>
