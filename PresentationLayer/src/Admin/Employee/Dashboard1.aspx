<%@ Page Title="Permits" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Dashboard1.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Dashboard1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Permits issued</h2>
    <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No permits"
        OnRowDataBound="gvmRowDataBound" OnPageIndexChanging="gvPermit_PageIndexChanging">
        <Columns>
            <asp:TemplateField HeaderText="Application No.">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                    <asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView_Click" CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Permit_No" HeaderText="Permit No." />
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter" />
            <asp:BoundField DataField="Route_From" HeaderText="From" />
            <asp:BoundField DataField="Permit_Date" HeaderText="Permit date" />
            <asp:BoundField DataField="Route_To" HeaderText="To" />
            <asp:BoundField DataField="Status" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
