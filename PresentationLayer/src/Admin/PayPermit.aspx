<%@ Page Title="Payment request" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="PayPermit.aspx.cs" Inherits="PresentationLayer.Admin.PayPermit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Payment request</h2>
            <table>
                <tr><td>Control No.</td><td>
                    <asp:TextBox ID="txtVeh" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvVeh" runat="server" ControlToValidate="txtVeh" ErrorMessage="Enter the control number" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
