<%@ Page Title="Add permit validity" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="AddDays.aspx.cs" Inherits="PresentationLayer.Admin.AddDays" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Add permit validity</h2>
            <table>
                <tr><td>Days a permit is valid</td><td>
                    <asp:TextBox ID="txtDays" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvDays" runat="server" ControlToValidate="txtDays" ErrorMessage="Enter the number of days" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revDays" runat="server" ControlToValidate="txtDays" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
