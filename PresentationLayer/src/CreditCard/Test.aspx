<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Test.aspx.cs" Inherits="PresentationLayer.CreditCard.Test" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Card payment</title></head>
<body>
    <form id="form1" runat="server">
        <div>Sending the order to the payment server.</div>
    </form>
</body>
</html>
