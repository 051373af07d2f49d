<%@ Page Title="Sign out" Language="C#" MasterPageFile="~/Default_Emp.Master" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="PresentationLayer.RALRERIA.Logout" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upAPermit" runat="server"><ContentTemplate>Signing out...</ContentTemplate></asp:UpdatePanel>
</asp:Content>
