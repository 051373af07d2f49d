<%@ Page Title="Invoice" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="ViewInvoice.aspx.cs" Inherits="PresentationLayer.Admin.Employee.ViewInvoice" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Invoice</h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /></p>
            <p><asp:LinkButton ID="lnkInvoice" runat="server" OnClick="lnkInvoice_Click" CausesValidation="false">Download invoice (PDF)</asp:LinkButton></p>
            <p><asp:Label ID="lblcnt" runat="server" Text="Control Number : " /><br /><asp:Label ID="lblinvno" runat="server" Text="Invoice No : " /></p>
            <p><asp:Label ID="lblappno" runat="server" /><br /><asp:Label ID="lblappdate" runat="server" /><br /><asp:Label ID="lblexpdate" runat="server" /></p>
            <table>
                <tr><td>M/S in Form:</td><td><asp:Label ID="lbln" runat="server" /></td></tr>
                <tr><td>P.O. Box:</td><td><asp:Label ID="lbladd1" runat="server" /></td></tr>
                <tr id="tradd2" runat="server"><td>Zip/Postal Code:</td><td><asp:Label ID="lblpo" runat="server" /></td></tr>
                <tr id="tgadd2" runat="server"><td colspan="2"></td></tr>
                <tr id="trcity" runat="server"><td>City:</td><td><asp:Label ID="lblcity" runat="server" /></td></tr>
                <tr id="trrcity" runat="server"><td colspan="2"></td></tr>
                <tr><td>Country:</td><td><asp:Label ID="lblCountry" runat="server" /></td></tr>
            </table>
            <table>
                <tr><td>Kindly Pay:-</td><td><asp:Label ID="lblperfee" runat="server" /></td></tr>
                <tr id="trsur" runat="server" visible="false"><td></td><td><asp:Label ID="lblsurfee" runat="server" /></td></tr>
                <tr id="trrsur" runat="server" visible="false"><td colspan="2"></td></tr>
                <tr><td></td><td><asp:Label ID="lbltotfee" runat="server" /></td></tr>
                <tr><td></td><td><asp:Label ID="lblOne" runat="server" /></td></tr>
                <tr><td></td><td><asp:Label ID="lblTsh" runat="server" /></td></tr>
                <tr><td>Details:</td><td><asp:Label ID="lblvehi" runat="server" /></td></tr>
                <tr><td>Approved By</td><td><asp:Label ID="lblapprove" runat="server" /></td></tr>
                <tr><td>Date</td><td><asp:Label ID="lblinvdate" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
