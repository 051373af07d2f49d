<%@ Page Title="Email text" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupEText.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupEText" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Email text</h2>
            <table>
                <tr><td>Flow</td><td>
                    <asp:DropDownList ID="ddlFlow" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFlow_SelectedIndexChanged">
                        <asp:ListItem Value="">Select Flow</asp:ListItem>
                        <asp:ListItem Value="1">Registration (account activation)</asp:ListItem>
                        <asp:ListItem Value="2">Password recovery</asp:ListItem>
                        <asp:ListItem Value="3">Comments to the applicant</asp:ListItem>
                        <asp:ListItem Value="5">Payment receipt</asp:ListItem>
                    </asp:DropDownList>
                    <asp:RequiredFieldValidator ID="rfvFlow" runat="server" ControlToValidate="ddlFlow" ErrorMessage="Select the flow" Display="Dynamic" /></td></tr>
                <tr><td>E-mail text</td><td>
                    <asp:TextBox ID="txtDays" runat="server" Columns="80" />
                    <asp:RequiredFieldValidator ID="rfvDays" runat="server" ControlToValidate="txtDays" ErrorMessage="Enter the text" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtDays" ValidationExpression="[\s\S]{1,500}" ErrorMessage="At most 500 characters" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No texts"
                OnPageIndexChanging="gvDept_PageIndexChanging"
                OnRowDataBound="gvRowDataBound">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="SNO" HeaderText="ID" />
                    <asp:BoundField DataField="Flow_ID" HeaderText="Flow" />
                    <asp:BoundField DataField="E_Text" HeaderText="E-mail text" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
