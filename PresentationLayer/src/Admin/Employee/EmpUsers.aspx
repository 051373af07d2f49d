<%@ Page Title="Employees" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="EmpUsers.aspx.cs" Inherits="PresentationLayer.Admin.Employee.EmpUsers" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Employees</h2>
            <asp:GridView ID="gvUser" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvUser_PageIndexChanging" EmptyDataText="No employees">
                <Columns>
                    <asp:TemplateField HeaderText="Name"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("Emp_Details_ID") %>' Visible="false" /><asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Full_Name") %>' OnClick="lnkView_Click" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Emp_No" HeaderText="Employee number" />
                    <asp:BoundField DataField="Designation" HeaderText="Designation" />
                    <asp:BoundField DataField="Department" HeaderText="Department" />
                    <asp:BoundField DataField="Email_ID" HeaderText="E-mail" />
                    <asp:BoundField DataField="Mobile_Number" HeaderText="Mobile" />
                    <asp:BoundField DataField="Emp_Active" HeaderText="Status" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
