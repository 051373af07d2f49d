<%@ Page Title="Update department" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="UpdateDept.aspx.cs" Inherits="PresentationLayer.Admin.Employee.UpdateDept" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Update department</h2>
            <p><asp:LinkButton ID="lnkecat" runat="server" OnClick="lnkedept_Click" CausesValidation="false">Reload</asp:LinkButton></p>
            <table>
                <tr><td>Department</td><td>
                    <asp:TextBox ID="txtDept" runat="server" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Update" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
