<%@ Page Title="Roles" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupRoles.aspx.cs" Inherits="PresentationLayer.Admin.SetupRoles" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Roles</h2>
            <p>Code<br />
                <asp:TextBox ID="txtCode" runat="server" ReadOnly="true" /></p>
            <p>Role<br />
                <asp:TextBox ID="txtRole" runat="server" MaxLength="100" />
                <asp:RequiredFieldValidator ID="rfvRole" runat="server" ControlToValidate="txtRole" ErrorMessage="Enter the role" Display="Dynamic" /></p>
            <p>Status<br />
                <asp:RadioButtonList ID="rbStatus" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Active" Selected="True">Active</asp:ListItem><asp:ListItem Value="InActive">InActive</asp:ListItem></asp:RadioButtonList></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvDept_PageIndexChanging" EmptyDataText="No roles">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Sno" HeaderText="ID" />
                    <asp:BoundField DataField="Code" HeaderText="Code" />
                    <asp:BoundField DataField="Desc" HeaderText="Role" />
                    <asp:BoundField DataField="Role_Status" HeaderText="Status" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
