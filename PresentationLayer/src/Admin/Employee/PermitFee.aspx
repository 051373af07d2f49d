<%@ Page Title="Permit fee" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="PermitFee.aspx.cs" Inherits="PresentationLayer.Admin.Employee.PermitFee" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Permit fee</h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a></p>
            <h3><asp:Label ID="lblAxel" runat="server" Text="Axle overload" /></h3>
            <asp:GridView ID="gvSurcharge" runat="server" AutoGenerateColumns="false" EmptyDataText="No axle overload">
                <Columns>
                    <asp:BoundField DataField="Axel_No" HeaderText="Axle" />
                    <asp:BoundField DataField="Axel_Actual_Weight" HeaderText="Actual weight (kg)" />
                    <asp:BoundField DataField="Axel_Allowed_Weight" HeaderText="Allowed weight (kg)" />
                    <asp:BoundField DataField="Overload_Weight" HeaderText="Overload (kg)" />
                    <asp:BoundField DataField="Fees" HeaderText="Fee (USD)" />
                    <asp:BoundField DataField="Axel_Surcharge_Amount" HeaderText="Surcharge" />
                </Columns>
            </asp:GridView>
            <p><asp:Label ID="lblAxfee" runat="server" /> <asp:Label ID="lblAxSF" runat="server" /></p>
            <h3><asp:Label ID="lblGVM" runat="server" Text="Gross vehicle mass" /></h3>
            <asp:GridView ID="gvGVM" runat="server" AutoGenerateColumns="false" EmptyDataText="No weight ticket">
                <Columns>
                    <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
                    <asp:BoundField DataField="GVM_Actual_Weight" HeaderText="Actual GVM (kg)" />
                    <asp:BoundField DataField="GVM_Allowed_Weight" HeaderText="Allowed GVM (kg)" />
                    <asp:BoundField DataField="Overload_GVM_Weight" HeaderText="Overload (kg)" />
                    <asp:BoundField DataField="Overload_GVM_Fee" HeaderText="Fee (USD)" />
                    <asp:BoundField DataField="GVM_Surcharge_Amount" HeaderText="Surcharge" />
                </Columns>
            </asp:GridView>
            <p><asp:Label ID="lblGVMFee" runat="server" /> <asp:Label ID="lblGVMSF" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
