<%@ Page Title="Groups" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupGroups.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupGroups" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Groups</h2>
            <p>Group name<br />
                <asp:TextBox ID="txtDept" runat="server" MaxLength="100" />
                <asp:RequiredFieldValidator ID="rfvDept" runat="server" ControlToValidate="txtDept" ErrorMessage="Enter the group name" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtDept" ValidationExpression="[A-Za-z0-9 .,()/-]+" ErrorMessage="Letters, digits and spaces only" Display="Dynamic" /></p>
            <p>Description<br />
                <asp:TextBox ID="txtDesc" runat="server" MaxLength="200" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDesc" ErrorMessage="Enter the description" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtDesc" ValidationExpression="[A-Za-z0-9 .,()/-]+" ErrorMessage="Letters, digits and spaces only" Display="Dynamic" /></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" Visible="false" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvDept_PageIndexChanging" EmptyDataText="No groups">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Group_Name" HeaderText="Group" />
                    <asp:BoundField DataField="SNO" HeaderText="ID" />
                    <asp:BoundField DataField="Desc" HeaderText="Description" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
