<%@ Page Title="Invoice validity" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupInvoice.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupInvoice" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Invoice validity</h2>
            <table>
                <tr><td>Days an invoice stays payable</td><td>
                    <asp:TextBox ID="txtDays" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvDays" runat="server" ControlToValidate="txtDays" ErrorMessage="Enter the number of days" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revDays" runat="server" ControlToValidate="txtDays" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Select">
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" CausesValidation="false" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="No."><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="SNO" HeaderText="Code" />
                    <asp:BoundField DataField="Valid_Days" HeaderText="Days" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
