<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="PresentationLayer.CreditCard.Home" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Card payment</title></head>
<body>
    <h2>Card payment</h2>
    <form id="form1" runat="server" action="Test.aspx">
        <input type="hidden" name="virtualPaymentClientURL" value="<%= System.Web.Configuration.WebConfigurationManager.AppSettings["VpcPaymentServerUrl"] %>" />
        <input type="hidden" name="vpc_ReturnURL" value="<%= new Uri(Request.Url, "Return.aspx") %>" />
        <table>
            <tr><td>Title</td><td><input type="text" name="Title" value="Permit fee" /></td></tr>
            <tr><td>Version</td><td><input type="text" name="vpc_Version" value="1" /></td></tr>
            <tr><td>Command</td><td><input type="text" name="vpc_Command" value="pay" /></td></tr>
            <tr><td>Access code</td><td><input type="text" name="vpc_AccessCode" value="<%= System.Web.Configuration.WebConfigurationManager.AppSettings["VpcAccessCode"] %>" /></td></tr>
            <tr><td>Merchant</td><td><input type="text" name="vpc_Merchant" value="<%= System.Web.Configuration.WebConfigurationManager.AppSettings["VpcMerchantID"] %>" /></td></tr>
            <tr><td>Merchant transaction reference</td><td><input type="text" name="vpc_MerchTxnRef" /></td></tr>
            <tr><td>Order information</td><td><input type="text" name="vpc_OrderInfo" /></td></tr>
            <tr><td>Amount (cents)</td><td><input type="text" name="vpc_Amount" /></td></tr>
            <tr><td>Locale</td><td><input type="text" name="vpc_Locale" value="en" /></td></tr>
        </table>
        <input type="submit" value="Pay" />
    </form>
</body>
</html>
