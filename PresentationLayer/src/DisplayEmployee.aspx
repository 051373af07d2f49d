<%@ Page Title="Employees" Language="C#" MasterPageFile="~/3TireDemo.Master" AutoEventWireup="true" CodeBehind="DisplayEmployee.aspx.cs" Inherits="PresentationLayer.DisplayEmployee" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Employees</h2>
    <asp:GridView ID="GridView1" runat="server" />
</asp:Content>
