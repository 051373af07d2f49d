<%@ Page Title="Receipt" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="ViewReceipt.aspx.cs" Inherits="PresentationLayer.Admin.ViewReceipt" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Receipt</h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /></p>
            <p><asp:LinkButton ID="lnkReceipt" runat="server" OnClick="lnkReceipt_Click" CausesValidation="false">Download receipt (PDF)</asp:LinkButton></p>
            <p><asp:Label ID="lblrecno" runat="server" /><br /><asp:Label ID="lblrecdate" runat="server" /></p>
            <table>
                <tr><td>Received from M/S:</td><td><asp:Label ID="lbln" runat="server" /></td></tr>
                <tr><td>P.O. Box:</td><td><asp:Label ID="lbladd1" runat="server" /></td></tr>
                <tr id="tradd2" runat="server"><td>Zip/Postal Code:</td><td><asp:Label ID="lblpo" runat="server" /></td></tr>
                <tr id="tgadd2" runat="server"><td colspan="2"></td></tr>
                <tr id="trcity" runat="server"><td>City:</td><td><asp:Label ID="lblcity" runat="server" /></td></tr>
                <tr id="trrcity" runat="server"><td colspan="2"></td></tr>
                <tr><td>Country:</td><td><asp:Label ID="lblCountry" runat="server" /></td></tr>
            </table>
            <p><asp:Label ID="lblinvno" runat="server" /><br /><asp:Label ID="lblappno" runat="server" /><br /><asp:Label ID="lblpmode" runat="server" /></p>
            <table>
                <tr><td><asp:Label ID="lblperfee" runat="server" /></td></tr>
                <tr id="trsur" runat="server" visible="false"><td><asp:Label ID="lblsurfee" runat="server" /></td></tr>
                <tr id="trrsur" runat="server" visible="false"><td></td></tr>
                <tr><td><asp:Label ID="lbltotfee" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblvehi" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
