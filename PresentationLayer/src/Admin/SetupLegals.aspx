<%@ Page Title="Legal limits" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupLegals.aspx.cs" Inherits="PresentationLayer.Admin.SetupLegals" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Legal limits</h2>
            <table>
                <tr><td>Vehicle type</td><td>
                    <asp:DropDownList ID="ddlCargo" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvCargo" runat="server" ControlToValidate="ddlCargo" InitialValue="" ErrorMessage="Select the vehicle type" Display="Dynamic" /></td></tr>
                <tr><td>Length (m)</td><td>
                    <asp:TextBox ID="txtLength" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator13" runat="server" ControlToValidate="txtLength" ErrorMessage="Enter the length" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtLength" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Width (m)</td><td>
                    <asp:TextBox ID="txtWidth" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator15" runat="server" ControlToValidate="txtWidth" ErrorMessage="Enter the width" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="txtWidth" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Height (m)</td><td>
                    <asp:TextBox ID="txtHeight" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" ControlToValidate="txtHeight" ErrorMessage="Enter the height" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator7" runat="server" ControlToValidate="txtHeight" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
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
                    <asp:BoundField DataField="VName" HeaderText="Vehicle type" />
                    <asp:BoundField DataField="Length" HeaderText="Length" />
                    <asp:BoundField DataField="Width" HeaderText="Width" />
                    <asp:BoundField DataField="Height" HeaderText="Height" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
