<%@ Page Title="About Us" Language="C#" MasterPageFile="~/3TireDemo.Master" AutoEventWireup="true" CodeBehind="AboutUs.aspx.cs" Inherits="PresentationLayer.AboutUs" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>About Us</h2>
</asp:Content>
