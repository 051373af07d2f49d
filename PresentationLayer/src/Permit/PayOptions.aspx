<%@ Page Title="Permit fee options" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="PayOptions.aspx.cs" Inherits="PresentationLayer.Permit.PayOptions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblfee" runat="server" /></p>
    <h2><asp:Label ID="lblPay" runat="server" Text="Pay permit fee" /></h2>
    <p><asp:Label ID="lblDes" runat="server" Text="Choose how to pay the invoice of this application." /></p>
    <table>
        <tr><td><asp:Label ID="lblCC" runat="server" Text="Credit or debit card" /></td>
            <td><asp:Label ID="lblCC1" runat="server" Text="Pay online with a Visa or MasterCard card; the permit fee is charged in TZS." /></td>
            <td><asp:LinkButton ID="lnkCC" runat="server" OnClick="lnkCC_Click" CausesValidation="false">Pay by card</asp:LinkButton></td></tr>
        <tr><td><asp:Label ID="lblCRDB" runat="server" Text="CRDB Bank" /></td>
            <td><asp:Label ID="lblCRDB1" runat="server" Text="Pay at a CRDB branch, a Fahari Huduma agent or by SimBanking, quoting the invoice number." /></td>
            <td><asp:LinkButton ID="lnkCRDB" runat="server" OnClick="lnkCRDB_Click" CausesValidation="false">Pay through the bank</asp:LinkButton></td></tr>
    </table>
</asp:Content>
