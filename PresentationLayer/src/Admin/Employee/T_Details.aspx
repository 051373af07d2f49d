<%@ Page Title="Transporters" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="T_Details.aspx.cs" Inherits="PresentationLayer.Admin.Employee.T_Details" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Transporters</h2>
    <p><asp:LinkButton ID="lnkBackToReport" runat="server" OnClick="lnkBackToReport_Click" CausesValidation="false">Back to the report</asp:LinkButton></p>
    <p>Transporter or contact person <asp:TextBox ID="txtTransportersSearch" runat="server" />
        <asp:Button ID="btnDTTsearch" runat="server" Text="Search" OnClick="btnDTTsearch_Click" /></p>
    <asp:GridView ID="GridVTransporterDetails" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="No transporters"
        OnPageIndexChanging="GridVTransporterDetails_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="S.no" HeaderText="S.No." />
            <asp:BoundField DataField="trans_comp_reg_no" HeaderText="TIN / registration No." />
            <asp:BoundField DataField="transporter_name" HeaderText="Transporter" />
            <asp:BoundField DataField="contact_person" HeaderText="Contact person" />
            <asp:BoundField DataField="address1" HeaderText="Address" />
            <asp:BoundField DataField="city" HeaderText="City" />
            <asp:BoundField DataField="contact_per_email" HeaderText="E-mail" />
            <asp:BoundField DataField="contact_per_phone" HeaderText="Phone" />
        </Columns>
    </asp:GridView>
</asp:Content>
