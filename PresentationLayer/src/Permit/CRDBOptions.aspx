<%@ Page Title="Pay through CRDB Bank" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="CRDBOptions.aspx.cs" Inherits="PresentationLayer.Permit.CRDBOptions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblfee" runat="server" /></p>
    <h2><asp:Label ID="lblPay" runat="server" Text="Pay through CRDB Bank" /></h2>
    <table>
        <tr>
            <td id="trBranch" runat="server"><asp:LinkButton ID="lnkBranch" runat="server" OnClick="lnkBranch_Click" CausesValidation="false">CRDB branch</asp:LinkButton></td>
            <td id="trFahari" runat="server"><asp:LinkButton ID="lnkFahari" runat="server" OnClick="lnkFahari_Click" CausesValidation="false">Fahari Huduma agent</asp:LinkButton></td>
            <td id="trSIM" runat="server"><asp:LinkButton ID="lnkSIM" runat="server" OnClick="lnkSIM_Click" CausesValidation="false">SimBanking</asp:LinkButton></td>
        </tr>
        <tr><td id="SIMBody" runat="server" visible="false" colspan="3">
            <asp:Label ID="ss" runat="server" Text="In the CRDB SimBanking menu of your phone choose Payments, then Government payments, and enter the invoice number as the reference:" />
            <asp:Label ID="lblinv" runat="server" /></td></tr>
        <tr><td id="BranchBody" runat="server" visible="false" colspan="3">
            <asp:Label ID="lblbpi" runat="server" Text="At any CRDB Bank branch give the cashier the invoice number" />
            <asp:Label ID="lblinv1" runat="server" /> and pay TZS <asp:Label ID="lblbFee" runat="server" />.</td></tr>
        <tr><td id="BranchBody1" runat="server" visible="false" colspan="3">The cashier gives you a bank receipt; keep it until your permit is issued.</td></tr>
        <tr><td id="BranchBody2" runat="server" visible="false" colspan="3">The payment reaches the permit office the same day; you are told by SMS and e-mail.</td></tr>
        <tr><td id="FahariBody" runat="server" visible="false" colspan="3">
            <asp:Label ID="lblfhpi" runat="server" Text="At a CRDB Fahari Huduma agent pay TZS" />
            <asp:Label ID="lblFFee" runat="server" /> quoting the invoice number <asp:Label ID="lblinvF" runat="server" />.</td></tr>
        <tr><td id="FahariBody1" runat="server" visible="false" colspan="3">The agent gives you a receipt; keep it until your permit is issued.</td></tr>
        <tr><td id="FahariBody2" runat="server" visible="false" colspan="3">The payment reaches the permit office the same day; you are told by SMS and e-mail.</td></tr>
    </table>
    <h3><asp:Label ID="lblPS" runat="server" Text="Payment summary" /></h3>
    <table>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Permit fee" /></td><td><asp:Label ID="lblPF" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Surcharge" /></td><td><asp:Label ID="lblSF" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Total fee" /></td><td><asp:Label ID="lblTF" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="Mean" /></td><td><asp:Label ID="lblMean" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="Spot buying" /></td><td><asp:Label ID="lblSB" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Spot selling" /></td><td><asp:Label ID="lblSS" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label7" runat="server" Text="1 USD" /></td><td><asp:Label ID="lblOne" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Total permit fee" /></td><td><asp:Label ID="lblTPF" runat="server" /></td></tr>
    </table>
</asp:Content>
