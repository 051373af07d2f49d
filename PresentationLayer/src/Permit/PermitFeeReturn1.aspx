<%@ Page Title="Permit fee payment" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="PermitFeeReturn1.aspx.cs" Inherits="PresentationLayer.Permit.PermitFeeReturn1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <asp:GridView ID="gvSurcharge" runat="server" AutoGenerateColumns="false" OnRowDataBound="schRowDataBound" EmptyDataText="No axle overload">
                <Columns>
                    <asp:BoundField DataField="Axel_No" HeaderText="Axle" />
                    <asp:BoundField DataField="Axel_Actual_Weight" HeaderText="Actual weight" />
                    <asp:BoundField DataField="Axel_Allowed_Weight" HeaderText="Allowed weight" />
                    <asp:BoundField DataField="Overload_Weight" HeaderText="Overload" />
                    <asp:BoundField DataField="Fees" HeaderText="Fee" />
                    <asp:BoundField DataField="Axel_Surcharge_Amount" HeaderText="Axle surcharge" />
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvGVM" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvmRowDataBound" EmptyDataText="No gross mass overload">
                <Columns>
                    <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
                    <asp:BoundField DataField="GVM_Actual_Weight" HeaderText="Actual GVM" />
                    <asp:BoundField DataField="GVM_Allowed_Weight" HeaderText="Allowed GVM" />
                    <asp:BoundField DataField="Overload_GVM_Weight" HeaderText="Overload" />
                    <asp:BoundField DataField="Overload_GVM_Fee" HeaderText="Fee" />
                    <asp:BoundField DataField="GVM_Surcharge_Amount" HeaderText="GVM surcharge" />
                </Columns>
            </asp:GridView>
            <table>
                <tr><td>Permit fee</td><td><asp:Label ID="lblPFee" runat="server" /></td></tr>
                <tr><td>Surcharge</td><td><asp:Label ID="lblSF" runat="server" /></td></tr>
                <tr><td>Total</td><td><asp:Label ID="lblTF" runat="server" /></td></tr>
                <tr><td>Total fee</td><td><asp:Label ID="lbltotF" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
