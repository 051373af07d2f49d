<%@ Page Title="Delete Employee" Language="C#" MasterPageFile="~/3TireDemo.Master" AutoEventWireup="true" CodeBehind="DeleteEmployee.aspx.cs" Inherits="PresentationLayer.DeleteEmployee" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Delete Employee</h2>
    <p>Number <asp:TextBox ID="TextBox4" runat="server" /></p>
    <p><asp:Button ID="Button2" runat="server" Text="Delete" OnClick="Button2_Click" /> <asp:Label ID="Label2" runat="server" /></p>
</asp:Content>
