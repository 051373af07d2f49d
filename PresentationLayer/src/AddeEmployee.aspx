<%@ Page Title="Add Employee" Language="C#" MasterPageFile="~/3TireDemo.Master" AutoEventWireup="true" CodeBehind="AddeEmployee.aspx.cs" Inherits="PresentationLayer.AddeEmployee" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Add Employee</h2>
    <p>Number <asp:TextBox ID="TextBox1" runat="server" /></p>
    <p>Name <asp:TextBox ID="TextBox2" runat="server" /></p>
    <p>Salary <asp:TextBox ID="TextBox3" runat="server" /></p>
    <p><asp:Button ID="Button1" runat="server" Text="Add" OnClick="Button1_Click" /> <asp:Label ID="label1" runat="server" /></p>
</asp:Content>
