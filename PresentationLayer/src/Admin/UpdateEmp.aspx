<%@ Page Title="Update employee" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="UpdateEmp.aspx.cs" Inherits="PresentationLayer.Admin.UpdateEmp" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Update employee</h2>
    <p><asp:LinkButton ID="lnkecat" runat="server" Text="Update employee" OnClick="lnkeemp_Click" CausesValidation="false" /></p>
    <table>
        <tr><td>Employee number</td><td><asp:Label ID="lblEmpno" runat="server" /></td></tr>
        <tr><td>Full name</td><td><asp:TextBox ID="txtFullName" runat="server" /> <asp:RequiredFieldValidator ID="rfv4" runat="server" ControlToValidate="txtFullName" ErrorMessage="Enter the full name" Display="Dynamic" /></td></tr>
        <tr><td>Designation</td><td><asp:Label ID="lblDesignation" runat="server" /></td></tr>
        <tr id="trhws" runat="server" visible="false"><td colspan="2">Weighbridge / police station</td></tr>
        <tr id="trws" runat="server" visible="false"><td>Workstation</td><td><asp:TextBox ID="txtWorkstation" runat="server" /> <asp:RequiredFieldValidator ID="rfvWorkstation" runat="server" ControlToValidate="txtWorkstation" ErrorMessage="Enter the workstation" Display="Dynamic" /></td></tr>
        <tr><td>Department</td><td><asp:DropDownList ID="ddlDepartment" runat="server" /> <asp:RequiredFieldValidator ID="rfvDepartment" runat="server" ControlToValidate="ddlDepartment" InitialValue="0" ErrorMessage="Select the department" Display="Dynamic" /></td></tr>
        <tr><td>E-mail</td><td><asp:Label ID="lblEmailID" runat="server" /></td></tr>
        <tr><td>Mobile</td><td><asp:TextBox ID="txtWork" runat="server" /> <asp:RequiredFieldValidator ID="rfvWork" runat="server" ControlToValidate="txtWork" ErrorMessage="Enter the mobile number" Display="Dynamic" /> <asp:RegularExpressionValidator ID="revWork" runat="server" ControlToValidate="txtWork" ValidationExpression="[0-9+]{9,15}" ErrorMessage="Enter a valid mobile number" Display="Dynamic" /></td></tr>
    </table>
    <p><asp:Button ID="btnReg" runat="server" Text="Update" OnClick="btnReg_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClientClick="window.location='EmpUsers.aspx';return false;" /></p>
</asp:Content>
