<%@ Page Title="SMS settings" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupSMS.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupSMS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />SMS settings</h2>
            <table>
                <tr><td>User name</td><td>
                    <asp:TextBox ID="txtUname" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvUname" runat="server" ControlToValidate="txtUname" ErrorMessage="Enter the user name" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtUname" ValidationExpression="\S+" ErrorMessage="No spaces in the user name" Display="Dynamic" /></td></tr>
                <tr><td>Password</td><td>
                    <asp:TextBox ID="txtPass" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvPass" runat="server" ControlToValidate="txtPass" ErrorMessage="Enter the password" Display="Dynamic" /></td></tr>
                <tr><td>Sender id</td><td>
                    <asp:TextBox ID="txtFrom" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtFrom" ErrorMessage="Enter the sender id" Display="Dynamic" /></td></tr>
                <tr><td>Gateway address</td><td>
                    <asp:TextBox ID="txtMobile" runat="server" Columns="60" />
                    <asp:RequiredFieldValidator ID="rfvMobile" runat="server" ControlToValidate="txtMobile" ErrorMessage="Enter the gateway address" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No SMS settings"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="S.No"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="SNO" HeaderText="ID" />
                    <asp:BoundField DataField="UserName" HeaderText="User name" />
                    <asp:BoundField DataField="From_Address" HeaderText="Sender id" />
                    <asp:BoundField DataField="Mobile_Service" HeaderText="Gateway address" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
