<%@ Page Title="Cargo by weight" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupWeight.aspx.cs" Inherits="PresentationLayer.Admin.SetupWeight" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Cargo by weight</h2>
    <table>
        <tr><td>Mass</td><td>
            <asp:TextBox ID="txtMass" runat="server" />
            <asp:RequiredFieldValidator ID="rfvMass" runat="server" ControlToValidate="txtMass" ErrorMessage="Enter the mass" Display="Dynamic" /></td></tr>
        <tr><td>Weight from (kg)</td><td>
            <asp:TextBox ID="txtWFrom" runat="server" />
            <asp:RequiredFieldValidator ID="rfvWFrom" runat="server" ControlToValidate="txtWFrom" ErrorMessage="Enter the weight from" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revWFrom" runat="server" ControlToValidate="txtWFrom" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
        <tr><td>Weight to (kg)</td><td>
            <asp:TextBox ID="txtWTo" runat="server" />
            <asp:RequiredFieldValidator ID="rfvWTo" runat="server" ControlToValidate="txtWTo" ErrorMessage="Enter the weight to" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revWTo" runat="server" ControlToValidate="txtWTo" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
        <tr><td>Document required</td><td>
            <asp:RadioButtonList ID="rblPR" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="yes">Yes</asp:ListItem>
                <asp:ListItem Value="no">No</asp:ListItem>
            </asp:RadioButtonList>
            <asp:RequiredFieldValidator ID="rfvPR" runat="server" ControlToValidate="rblPR" ErrorMessage="Choose whether a document is required" Display="Dynamic" /></td></tr>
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
            <asp:BoundField DataField="SNO" HeaderText="Code" />
            <asp:BoundField DataField="MWeight" HeaderText="Mass" />
            <asp:BoundField DataField="Weight_From" HeaderText="From (kg)" />
            <asp:BoundField DataField="Weight_To" HeaderText="To (kg)" />
            <asp:BoundField DataField="Doc1_Required" HeaderText="Document required" />
        </Columns>
    </asp:GridView>
</asp:Content>
