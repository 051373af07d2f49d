<%@ Page Title="Designation" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupDesignation.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupDesignation" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Designation</h2>
            <p>Designation<br />
                <asp:TextBox ID="txtVeh" runat="server" MaxLength="100" />
                <asp:RequiredFieldValidator ID="rfvVeh" runat="server" ControlToValidate="txtVeh" ErrorMessage="Enter the designation" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtVeh" ValidationExpression="[A-Za-z0-9 .,()/-]+" ErrorMessage="Letters, digits and spaces only" Display="Dynamic" /></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvDept_PageIndexChanging" EmptyDataText="No designations">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Desig" HeaderText="Designation" />
                    <asp:BoundField DataField="SNO" HeaderText="ID" />
                    <asp:BoundField DataField="StatusCodes" HeaderText="Status code" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
