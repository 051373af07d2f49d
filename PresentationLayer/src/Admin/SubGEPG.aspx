<%@ Page Title="Resend control number" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SubGEPG.aspx.cs" Inherits="PresentationLayer.Admin.SubGEPG" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Resend control number</h2>
            <table>
                <tr><td>Application No.</td><td>
                    <asp:TextBox ID="txtSearch" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvSearch" runat="server" ControlToValidate="txtSearch" ErrorMessage="Enter the application number" Display="Dynamic" />
                    <asp:Button ID="btnSearch" runat="server" Text="Submit" OnClick="btnSearch_Click" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
