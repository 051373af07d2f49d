<%@ Page Title="Add department" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="AddDept.aspx.cs" Inherits="PresentationLayer.Admin.Employee.AddDept" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Add department</h2>
            <table>
                <tr><td>Department</td><td>
                    <asp:TextBox ID="txtDept" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvDept" runat="server" ControlToValidate="txtDept" ErrorMessage="Enter the department" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
