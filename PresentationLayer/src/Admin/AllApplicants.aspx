<%@ Page Title="All applicants" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="AllApplicants.aspx.cs" Inherits="PresentationLayer.Admin.AllApplicants" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>All applicants</h2>
    <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="No applications"
        OnPageIndexChanging="gvPermit_PageIndexChanging">
        <Columns>
            <asp:TemplateField HeaderText="Application No.">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                    <asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView_Click" CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Posted_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter" />
            <asp:BoundField DataField="Cargo" HeaderText="Cargo" />
            <asp:BoundField DataField="Route_From" HeaderText="From" />
            <asp:BoundField DataField="Route_To" HeaderText="To" />
            <asp:BoundField DataField="Status" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
