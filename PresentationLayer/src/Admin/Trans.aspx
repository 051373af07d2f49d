<%@ Page Title="Transporters" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="Trans.aspx.cs" Inherits="PresentationLayer.Admin.Trans" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Active transporters</h2>
    <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="No active transporters"
        OnPageIndexChanging="gvDept_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter" />
            <asp:BoundField DataField="Trans_Comp_Reg_No" HeaderText="TIN / registration No." />
            <asp:BoundField DataField="Contact_Person" HeaderText="Contact person" />
            <asp:BoundField DataField="Email_ID" HeaderText="E-mail" />
            <asp:BoundField DataField="Mobile_Number" HeaderText="Mobile" />
            <asp:BoundField DataField="City" HeaderText="City" />
            <asp:BoundField DataField="Country" HeaderText="Country" />
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="btnCancel" runat="server" Text="Refresh" CausesValidation="false" OnClick="btnCancel_Click" /></p>
</asp:Content>
