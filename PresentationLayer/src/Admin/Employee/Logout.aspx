<%@ Page Title="Sign out" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Logout.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Logout" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    Signing out...
</asp:Content>
