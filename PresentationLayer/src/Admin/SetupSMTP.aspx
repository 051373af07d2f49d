<%@ Page Title="SMTP settings" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupSMTP.aspx.cs" Inherits="PresentationLayer.Admin.SetupSMTP" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>SMTP settings</h2>
            <table>
                <tr><td>From address</td><td>
                    <asp:TextBox ID="txtEmail" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter the from address" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail address" Display="Dynamic" /></td></tr>
                <tr><td>SSL</td><td>
                    <asp:RadioButtonList ID="rblSSL" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="true">Yes</asp:ListItem>
                        <asp:ListItem Value="false">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfSSL" runat="server" ControlToValidate="rblSSL" ErrorMessage="Choose whether to use SSL" Display="Dynamic" /></td></tr>
                <tr><td>SMTP server</td><td>
                    <asp:TextBox ID="txtAdd" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvAdd" runat="server" ControlToValidate="txtAdd" ErrorMessage="Enter the SMTP server" Display="Dynamic" /></td></tr>
                <tr><td>Port</td><td>
                    <asp:TextBox ID="txtPort" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvPort" runat="server" ControlToValidate="txtPort" ErrorMessage="Enter the port" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revPort" runat="server" ControlToValidate="txtPort" ValidationExpression="\d+" ErrorMessage="Numbers only" Display="Dynamic" /></td></tr>
                <tr><td>User name</td><td>
                    <asp:TextBox ID="txtUname" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvUname" runat="server" ControlToValidate="txtUname" ErrorMessage="Enter the user name" Display="Dynamic" /></td></tr>
                <tr><td>Password</td><td>
                    <asp:TextBox ID="txtPass" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvPass" runat="server" ControlToValidate="txtPass" ErrorMessage="Enter the password" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No SMTP settings"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="S.No"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="SNO" HeaderText="ID" />
                    <asp:BoundField DataField="From_Address" HeaderText="From address" />
                    <asp:BoundField DataField="SMTP_Address" HeaderText="SMTP server" />
                    <asp:BoundField DataField="SMTP_Port" HeaderText="Port" />
                    <asp:BoundField DataField="SMTP_UName" HeaderText="User name" />
                    <asp:BoundField DataField="SSL_Enable" HeaderText="SSL" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
