<%@ Page Title="Invoice" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="GenerateInvoice.aspx.cs" Inherits="PresentationLayer.Permit.GenerateInvoice" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
