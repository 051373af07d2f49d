<%@ Page Title="Applications" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="Dashboard1.aspx.cs" Inherits="PresentationLayer.Admin.Dashboard1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Applications and their transporters</h2>
    <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="No applications"
        OnRowDataBound="gvRowDataBound" OnPageIndexChanging="gvPermit_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="Permit_Application_No" HeaderText="Application No." />
            <asp:BoundField DataField="Posted_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter" />
            <asp:BoundField DataField="Cargo" HeaderText="Cargo" />
            <asp:BoundField DataField="Route_From" HeaderText="From" />
            <asp:BoundField DataField="Route_To" HeaderText="To" />
            <asp:BoundField DataField="Status" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
