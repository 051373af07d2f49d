<%@ Page Title="Permit" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="PermitView.aspx.cs" Inherits="PresentationLayer.Admin.PermitView" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Permit</h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /> <asp:LinkButton ID="lnkPermit" runat="server" CausesValidation="false">Permit</asp:LinkButton></p>
            <asp:PlaceHolder ID="phBarCode" runat="server" />
            <p><asp:Label ID="lblsn" runat="server" /><br /><asp:Label ID="lblEFF" runat="server" /><br /><asp:Label ID="lblEXD" runat="server" /></p>
            <table>
                <tr><td>Vehicle registration</td><td><asp:Label ID="lblVLN" runat="server" /></td><td>Permit type</td><td><asp:Label ID="lblTPE" runat="server" /></td><td>Year/month</td><td><asp:Label ID="lblYM" runat="server" /></td></tr>
                <tr><td colspan="6"><asp:Label ID="lblLen" runat="server" /> <asp:Label ID="lblWid" runat="server" /> <asp:Label ID="lblHei" runat="server" /> <asp:Label ID="lblWei" runat="server" /></td></tr>
            </table>
            <p><asp:Label ID="lblroute" runat="server" /></p>
            <p><asp:Label ID="lbldays" runat="server" /></p>
            <table>
                <tr><td>Registration No(s).</td><td><asp:Label ID="lblreg" runat="server" /></td></tr>
                <tr><td>Load</td><td><asp:Label ID="lblABN" runat="server" /> <asp:Label ID="lblhp" runat="server" /></td></tr>
                <tr><td>Cargo</td><td><asp:Label ID="lblcargo" runat="server" /></td></tr>
                <tr><td>Axle configuration</td><td><asp:Label ID="lblac" runat="server" /></td></tr>
                <tr><td>Dimensions L x W x H (m)</td><td><asp:Label ID="lbldim" runat="server" /></td></tr>
                <tr><td>Gross weight (tonnes)</td><td><asp:Label ID="lblgross" runat="server" /></td></tr>
            </table>
            <p><asp:Label ID="lblauth" runat="server" /></p>
            <p><asp:Label ID="lblregi" runat="server" /></p>
            <p><asp:Label ID="lblescort" runat="server" /></p>
            <p><asp:Label ID="lblfee" runat="server" /></p>
            <p><asp:Label ID="lblsur" runat="server" /></p>
            <p><asp:Label ID="lbloff" runat="server" /><br /><asp:Label ID="lbloff1" runat="server" /></p>
            <asp:Literal ID="ltadd" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
