<%@ Page Title="Transporter details" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="TPDetails.aspx.cs" Inherits="PresentationLayer.Admin.Employee.TPDetails" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Transporter details</h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lbltpd" runat="server" /></p>
            <table>
                <tr><td><asp:Label ID="lblTT" runat="server" Text="Transporter type" /></td><td><asp:Label ID="lblT" runat="server" /></td></tr>
                <tr id="tr1" runat="server"><td>Company name</td><td><asp:Label ID="lblCompany" runat="server" /></td></tr>
                <tr id="tr2" runat="server"><td>TIN / registration No.</td><td><asp:Label ID="lblTIN" runat="server" /></td></tr>
                <tr><td>Contact person</td><td><asp:Label ID="lblCPN" runat="server" /></td></tr>
                <tr><td>Designation</td><td><asp:Label ID="lblDesig" runat="server" /></td></tr>
                <tr><td>Address 1</td><td><asp:Label ID="lblADD1" runat="server" /></td></tr>
                <tr><td>Address 2</td><td><asp:Label ID="lblADD2" runat="server" /></td></tr>
                <tr><td>P.O. Box</td><td><asp:Label ID="lblPostal" runat="server" /></td></tr>
                <tr><td>Work phone</td><td><asp:Label ID="lblWork" runat="server" /></td></tr>
                <tr><td>Mobile</td><td><asp:Label ID="lblHome" runat="server" /></td></tr>
                <tr><td>E-mail</td><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
