<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BOT.aspx.cs" Inherits="PresentationLayer.BOT" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Exchange rate</title></head>
<body>
    <form id="form1" runat="server">
        <div>Exchange rates of the day.</div>
    </form>
</body>
</html>
