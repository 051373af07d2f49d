<%@ Page Title="Permit" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="Permit.aspx.cs" Inherits="PresentationLayer.Permit.Permit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Abnormal load permit</h2>
            <p><asp:Label ID="lblsn" runat="server" /> <asp:PlaceHolder ID="phBarCode" runat="server" /></p>
            <table>
                <tr><td>M/S</td><td><asp:Label ID="lbln" runat="server" /></td><td>Date of issue</td><td><asp:Label ID="lbldi" runat="server" /></td></tr>
                <tr><td>Address</td><td colspan="3"><asp:Label ID="lbladd1" runat="server" /></td></tr>
                <tr id="tradd2" runat="server"><td>Address 2</td><td colspan="3"><asp:Label ID="lbladd2" runat="server" /></td></tr>
                <tr id="tgadd2" runat="server"><td colspan="4"></td></tr>
                <tr><td>P.O. Box</td><td colspan="3"><asp:Label ID="lblpo" runat="server" /></td></tr>
            </table>
            <p><asp:Label ID="lblroute" runat="server" /></p>
            <p><asp:Label ID="lbldays" runat="server" /></p>
            <table>
                <tr><td>Truck registration No.</td><td><asp:Label ID="lblreg" runat="server" /></td></tr>
                <tr><td>Engine HP</td><td><asp:Label ID="lblhp" runat="server" /></td></tr>
                <tr><td>Cargo</td><td><asp:Label ID="lblcargo" runat="server" /></td></tr>
                <tr><td>Axle configuration</td><td><asp:Label ID="lblac" runat="server" /></td></tr>
                <tr><td>Dimensions (L X W X H)</td><td><asp:Label ID="lbldim" runat="server" /></td></tr>
                <tr><td>Gross weight (tonnes)</td><td><asp:Label ID="lblgross" runat="server" /></td></tr>
            </table>
            <p><asp:Label ID="lblauth" runat="server" /></p>
            <p><asp:Label ID="lbloff" runat="server" /><br /><asp:Label ID="lbloff1" runat="server" /></p>
            <p><asp:Label ID="lblregi" runat="server" /></p>
            <p><asp:Label ID="lblescort" runat="server" /></p>
            <p><asp:Label ID="lblfee" runat="server" /><br /><asp:Label ID="lblsur" runat="server" /></p>
            <asp:Literal ID="ltadd" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
