<%@ Page Title="Add permit vehicle" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="AddPermitVehicle.aspx.cs" Inherits="PresentationLayer.Admin.AddPermitVehicle" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Add permit vehicle</h2>
    <table>
        <tr><td>Vehicle</td><td>
            <asp:TextBox ID="txtVehicle" runat="server" />
            <asp:RequiredFieldValidator ID="rfvVehicle" runat="server" ControlToValidate="txtVehicle" ErrorMessage="Enter the vehicle" Display="Dynamic" /></td></tr>
        <tr><td>Registration numbers it takes</td><td>
            <asp:TextBox ID="txtNR" runat="server" />
            <asp:RequiredFieldValidator ID="rfvNR" runat="server" ControlToValidate="txtNR" ErrorMessage="Enter the number of registrations" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revNR" runat="server" ControlToValidate="txtNR" ValidationExpression="^\d{1,2}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
    </table>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
</asp:Content>
