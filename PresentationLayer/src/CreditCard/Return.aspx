<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Return.aspx.cs" Inherits="PresentationLayer.CreditCard.Return" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Card payment</title></head>
<body>
    <form id="form1" runat="server">
        <div>Back from the payment server.</div>
    </form>
</body>
</html>
