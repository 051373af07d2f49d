<%@ Page Title="Contact Us" Language="C#" MasterPageFile="~/3TireDemo.Master" AutoEventWireup="true" CodeBehind="ContactUs.aspx.cs" Inherits="PresentationLayer.ContactUs" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Contact Us</h2>
</asp:Content>
