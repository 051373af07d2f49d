<%@ Page Title="Register employee" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="Registration.aspx.cs" Inherits="PresentationLayer.Admin.EmployeeRegistration" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Register employee</h2>
            <table>
                <tr><td>Employee number</td><td><asp:TextBox ID="txtEmpno" runat="server" /> <asp:RequiredFieldValidator ID="rfvEmpno" runat="server" ControlToValidate="txtEmpno" ErrorMessage="Enter the employee number" Display="Dynamic" /></td></tr>
                <tr><td>Full name</td><td><asp:TextBox ID="txtFullName" runat="server" /> <asp:RequiredFieldValidator ID="rfv4" runat="server" ControlToValidate="txtFullName" ErrorMessage="Enter the full name" Display="Dynamic" /></td></tr>
                <tr><td>Designation</td><td><asp:DropDownList ID="ddlDesignation" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDesignation_SelectedIndexChanged" /> <asp:RequiredFieldValidator ID="rfv5" runat="server" ControlToValidate="ddlDesignation" ErrorMessage="Select the designation" Display="Dynamic" /></td></tr>
                <tr id="trhws" runat="server" visible="false"><td colspan="2">Weighbridge / police station</td></tr>
                <tr id="trws" runat="server" visible="false"><td>Workstation</td><td><asp:TextBox ID="txtWorkstation" runat="server" /> <asp:RequiredFieldValidator ID="rfvWorkstation" runat="server" ControlToValidate="txtWorkstation" ErrorMessage="Enter the workstation" Display="Dynamic" /></td></tr>
                <tr><td>Department</td><td><asp:DropDownList ID="ddlDepartment" runat="server" /> <asp:RequiredFieldValidator ID="rfvDepartment" runat="server" ControlToValidate="ddlDepartment" InitialValue="0" ErrorMessage="Select the department" Display="Dynamic" /></td></tr>
                <tr><td>E-mail</td><td><asp:TextBox ID="txtEmailID" runat="server" /> <asp:RequiredFieldValidator ID="rfv11" runat="server" ControlToValidate="txtEmailID" ErrorMessage="Enter the e-mail" Display="Dynamic" /> <asp:RegularExpressionValidator ID="rev1" runat="server" ControlToValidate="txtEmailID" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail" Display="Dynamic" /></td></tr>
                <tr><td>Password</td><td><asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="rfv12" runat="server" ControlToValidate="txtPwd" ErrorMessage="Enter the password" Display="Dynamic" /> <asp:RegularExpressionValidator ID="rev2" runat="server" ControlToValidate="txtPwd" ValidationExpression=".{6,}" ErrorMessage="At least 6 characters" Display="Dynamic" /></td></tr>
                <tr><td>Confirm password</td><td><asp:TextBox ID="txtConfirm" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="rfv13" runat="server" ControlToValidate="txtConfirm" ErrorMessage="Confirm the password" Display="Dynamic" /> <asp:RegularExpressionValidator ID="rev3" runat="server" ControlToValidate="txtConfirm" ValidationExpression=".{6,}" ErrorMessage="At least 6 characters" Display="Dynamic" /> <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirm" ControlToCompare="txtPwd" ErrorMessage="The passwords do not match" Display="Dynamic" /></td></tr>
                <tr><td>Mobile</td><td><asp:TextBox ID="txtWork" runat="server" /> <asp:RequiredFieldValidator ID="rfvWork" runat="server" ControlToValidate="txtWork" ErrorMessage="Enter the mobile number" Display="Dynamic" /> <asp:RegularExpressionValidator ID="revWork" runat="server" ControlToValidate="txtWork" ValidationExpression="[0-9+]{9,15}" ErrorMessage="Enter a valid mobile number" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnReg" runat="server" Text="Register" OnClick="btnReg_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClientClick="window.location='EmpUsers.aspx';return false;" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
