<%@ Page Title="Cargo load types" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupLoad.aspx.cs" Inherits="PresentationLayer.Admin.SetupLoad" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Cargo load types</h2>
            <table>
                <tr><td>Name</td><td>
                    <asp:TextBox ID="txtVeh" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvVeh" runat="server" ControlToValidate="txtVeh" ErrorMessage="Enter the name" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtVeh" ValidationExpression="^[A-Za-z0-9 .,/()&amp;-]{1,100}$" ErrorMessage="Enter letters, digits and . , / ( ) &amp; - only" Display="Dynamic" /></td></tr>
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
                    <asp:BoundField DataField="Load_Name" HeaderText="Name" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
