<%@ Page Title="Add surcharge" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="AddSurcharge.aspx.cs" Inherits="PresentationLayer.Admin.Employee.AddSurcharge" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Add surcharge</h2>
            <table>
                <tr><td>Surcharge (%)</td><td>
                    <asp:TextBox ID="txtDays" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvDays" runat="server" ControlToValidate="txtDays" ErrorMessage="Enter the surcharge" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revDays" runat="server" ControlToValidate="txtDays" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
