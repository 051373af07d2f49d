<%@ Page Title="Department" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupDept.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupDept" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Department</h2>
            <p>Department name<br />
                <asp:TextBox ID="txtDept" runat="server" MaxLength="200" />
                <asp:RequiredFieldValidator ID="rfvDept" runat="server" ControlToValidate="txtDept" ErrorMessage="Enter the department name" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtDept" ValidationExpression="[A-Za-z0-9 .,()/-]+" ErrorMessage="Letters, digits and spaces only" Display="Dynamic" /></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvDept_PageIndexChanging" EmptyDataText="No departments">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Department_Name" HeaderText="Department" />
                    <asp:BoundField DataField="DeptID" HeaderText="ID" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
