<%@ Page Title="Permit vehicles" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupPermitV.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupPermitV" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Permit vehicles</h2>
            <table>
                <tr><td>Vehicle</td><td>
                    <asp:TextBox ID="txtVehicle" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvVehicle" runat="server" ControlToValidate="txtVehicle" ErrorMessage="Enter the vehicle" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtVehicle" ValidationExpression="^[A-Za-z0-9 .,/()&amp;-]{1,100}$" ErrorMessage="Enter letters, digits and . , / ( ) &amp; - only" Display="Dynamic" /></td></tr>
                <tr><td>Registration numbers it takes</td><td>
                    <asp:TextBox ID="txtNR" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvNR" runat="server" ControlToValidate="txtNR" ErrorMessage="Enter the number of registrations" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revNR" runat="server" ControlToValidate="txtNR" ValidationExpression="^\d{1,2}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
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
                    <asp:BoundField DataField="Vehicle_SNO" HeaderText="Code" />
                    <asp:BoundField DataField="Vehicle_Name" HeaderText="Vehicle" />
                    <asp:BoundField DataField="NO_Registrations" HeaderText="Registrations" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
