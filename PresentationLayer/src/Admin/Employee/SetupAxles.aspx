<%@ Page Title="Axle configurations" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupAxles.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupAxles" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Axle configurations</h2>
    <table>
        <tr><td><asp:Label ID="lblCargo" runat="server" Text="Configuration type" /></td><td>
            <asp:DropDownList ID="ddlCargo" runat="server" />
            <asp:RequiredFieldValidator ID="rfvCargo" runat="server" ControlToValidate="ddlCargo" InitialValue="" ErrorMessage="Select the configuration type" Display="Dynamic" /></td></tr>
        <tr><td>Axle configuration (e.g. 1+2+3)</td><td>
            <asp:TextBox ID="txtAC" runat="server" AutoPostBack="true" OnTextChanged="txtAC_TextChanged" CausesValidation="false" />
            <asp:RequiredFieldValidator ID="rfvAC" runat="server" ControlToValidate="txtAC" ErrorMessage="Enter the axle configuration" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revAC" runat="server" ControlToValidate="txtAC" ValidationExpression="^\d{1,2}([+.-]\d{1,2})*$" ErrorMessage="Enter numbers joined by + or -" Display="Dynamic" /></td></tr>
        <tr><td>Number of axle groups</td><td>
            <asp:TextBox ID="txtNA" runat="server" />
            <asp:RequiredFieldValidator ID="rfvNA" runat="server" ControlToValidate="txtNA" ErrorMessage="Enter the number of axle groups" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revNA" runat="server" ControlToValidate="txtNA" ValidationExpression="^\d{1,2}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
        <tr><td colspan="2"><asp:PlaceHolder ID="phAxel" runat="server" /></td></tr>
        <tr><td>Total GVM (kg)</td><td>
            <asp:TextBox ID="txtGVM" runat="server" />
            <asp:RequiredFieldValidator ID="rfvGVM" runat="server" ControlToValidate="txtGVM" ErrorMessage="Enter the total GVM" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revGVM" runat="server" ControlToValidate="txtGVM" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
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
            <asp:BoundField DataField="Gvm_Cal_Sno" HeaderText="Code" />
            <asp:BoundField DataField="Vehicle_Type" HeaderText="Configuration type" />
            <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
            <asp:BoundField DataField="No_Axels" HeaderText="Axle groups" />
            <asp:BoundField DataField="Total_GVM" HeaderText="Total GVM (kg)" />
        </Columns>
    </asp:GridView>
</asp:Content>
