<%@ Page Title="Weighbridge/Police Users" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupWP.aspx.cs" Inherits="PresentationLayer.Admin.SetupWP" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Weighbridge/Police Users</h2>
    <table>
        <tr><td>Employee number</td><td><asp:TextBox ID="txtEmpno" runat="server" /> <asp:RequiredFieldValidator ID="rfvEmpno" runat="server" ControlToValidate="txtEmpno" ErrorMessage="Enter the employee number" Display="Dynamic" /> <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtEmpno" ValidationExpression="[A-Za-z0-9/-]+" ErrorMessage="Letters, digits, / and - only" Display="Dynamic" /></td></tr>
        <tr><td>Full name</td><td><asp:TextBox ID="txtFullName" runat="server" /> <asp:RequiredFieldValidator ID="rfv4" runat="server" ControlToValidate="txtFullName" ErrorMessage="Enter the full name" Display="Dynamic" /> <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtFullName" ValidationExpression="[A-Za-z .']+" ErrorMessage="Letters only" Display="Dynamic" /></td></tr>
        <tr><td>Designation</td><td><asp:DropDownList ID="ddlDesignation" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDesignation_SelectedIndexChanged" /> <asp:TextBox ID="txtDesignation" runat="server" ReadOnly="true" Visible="false" /> <asp:RequiredFieldValidator ID="rfv5" runat="server" ControlToValidate="ddlDesignation" InitialValue="0" ErrorMessage="Select the designation" Display="Dynamic" /></td></tr>
        <tr><td>Mobile</td><td><asp:TextBox ID="txtWork" runat="server" /> <asp:RequiredFieldValidator ID="rfvWork" runat="server" ControlToValidate="txtWork" ErrorMessage="Enter the mobile number" Display="Dynamic" /> <asp:RegularExpressionValidator ID="revWork" runat="server" ControlToValidate="txtWork" ValidationExpression="[0-9+]{9,15}" ErrorMessage="Enter a valid mobile number" Display="Dynamic" /></td></tr>
        <tr><td>Department</td><td><asp:DropDownList ID="ddlDepartment" runat="server" /> <asp:RequiredFieldValidator ID="rfvDepartment" runat="server" ControlToValidate="ddlDepartment" InitialValue="0" ErrorMessage="Select the department" Display="Dynamic" /></td></tr>
        <tr><td>E-mail</td><td><asp:TextBox ID="txtEmailID" runat="server" /> <asp:RequiredFieldValidator ID="rfv11" runat="server" ControlToValidate="txtEmailID" ErrorMessage="Enter the e-mail" Display="Dynamic" /> <asp:RegularExpressionValidator ID="rev1" runat="server" ControlToValidate="txtEmailID" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail" Display="Dynamic" /></td></tr>
        <tr id="trpass" runat="server"><td>Password</td><td><asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="rfv12" runat="server" ControlToValidate="txtPwd" ErrorMessage="Enter the password" Display="Dynamic" /> <asp:RegularExpressionValidator ID="rev2" runat="server" ControlToValidate="txtPwd" ValidationExpression=".{6,}" ErrorMessage="At least 6 characters" Display="Dynamic" /></td></tr>
        <tr id="trhpass" runat="server"><td>Confirm password</td><td><asp:TextBox ID="txtConfirm" runat="server" TextMode="Password" /> <asp:RequiredFieldValidator ID="rfv13" runat="server" ControlToValidate="txtConfirm" ErrorMessage="Confirm the password" Display="Dynamic" /> <asp:RegularExpressionValidator ID="rev3" runat="server" ControlToValidate="txtConfirm" ValidationExpression=".{6,}" ErrorMessage="At least 6 characters" Display="Dynamic" /> <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirm" ControlToCompare="txtPwd" ErrorMessage="The passwords do not match" Display="Dynamic" /></td></tr>
        <tr id="trhws" runat="server" visible="false"><td colspan="2">Weighbridge / police station</td></tr>
        <tr id="trws" runat="server" visible="false"><td>Workstation</td><td><asp:TextBox ID="txtWorkstation" runat="server" /> <asp:RequiredFieldValidator ID="rfvWorkstation" runat="server" ControlToValidate="txtWorkstation" ErrorMessage="Enter the workstation" Display="Dynamic" /></td></tr>
        <tr><td>Region</td><td><asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRegion_SelectedIndexChanged" /> <asp:RequiredFieldValidator ID="rfvRegion" runat="server" ControlToValidate="ddlRegion" ErrorMessage="Select the region" Display="Dynamic" /></td></tr>
        <tr><td>Weighbridge station</td><td><asp:DropDownList ID="ddlWBS" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWBS_SelectedIndexChanged" /> <asp:RequiredFieldValidator ID="rfvWBS1" runat="server" ControlToValidate="ddlWBS" ErrorMessage="Select the weighbridge station" Display="Dynamic" /></td></tr>
        <tr id="tr1" runat="server"><td>Weighbridge</td><td><asp:DropDownList ID="ddlWB" runat="server" /> <asp:RequiredFieldValidator ID="rfvWB" runat="server" ControlToValidate="ddlWB" ErrorMessage="Select the weighbridge" Display="Dynamic" /></td></tr>
        <tr><td>Status</td><td><asp:RadioButtonList ID="rblStatus" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Active" Selected="True">Active</asp:ListItem><asp:ListItem Value="InActive">InActive</asp:ListItem></asp:RadioButtonList> <asp:RequiredFieldValidator ID="rfvWBS" runat="server" ControlToValidate="rblStatus" ErrorMessage="Select the status" Display="Dynamic" /></td></tr>
    </table>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
    <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvDept_PageIndexChanging" EmptyDataText="No users">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Emp_Details_ID" HeaderText="ID" />
            <asp:BoundField DataField="Emp_No" HeaderText="Employee number" />
            <asp:BoundField DataField="Full_Name" HeaderText="Name" />
            <asp:BoundField DataField="Designation" HeaderText="Designation" />
            <asp:BoundField DataField="Region_Name" HeaderText="Region" />
            <asp:BoundField DataField="WBS_Name" HeaderText="Station" />
            <asp:BoundField DataField="WB_Name" HeaderText="Weighbridge" />
            <asp:BoundField DataField="Email_ID" HeaderText="E-mail" />
            <asp:BoundField DataField="Mobile_Number" HeaderText="Mobile" />
            <asp:BoundField DataField="Emp_Active" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
