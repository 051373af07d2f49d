<%@ Page Title="Pay permit fee" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="PermitFee1.aspx.cs" Inherits="PresentationLayer.Permit.PermitFee1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
       <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
    <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblfee" runat="server" /></p>
    <h2><asp:Label ID="lbl_P_Fee" runat="server" Text="Permit Fee" /></h2>
    <p><asp:Label ID="lbl_ALPS" runat="server" Text="Abnormal Load Permit System" /> &mdash; <asp:Label ID="lbl_Permit_Fee" runat="server" Text="Permit Fee" /></p>
    <asp:GridView ID="gvSurcharge" runat="server" AutoGenerateColumns="false" OnRowDataBound="schRowDataBound" EmptyDataText="No axle overload">
        <Columns>
            <asp:BoundField DataField="Axel_No" HeaderText="Axle" />
            <asp:BoundField DataField="Axel_Actual_Weight" HeaderText="Actual weight" />
            <asp:BoundField DataField="Axel_Allowed_Weight" HeaderText="Allowed weight" />
            <asp:BoundField DataField="Overload_Weight" HeaderText="Overload" />
            <asp:BoundField DataField="Fees" HeaderText="Fee" DataFormatString="{0:0}" />
            <asp:BoundField DataField="Axel_Surcharge_Amount" HeaderText="Axle surcharge" />
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gvGVM" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvmRowDataBound" EmptyDataText="No gross mass overload">
        <Columns>
            <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
            <asp:BoundField DataField="GVM_Actual_Weight" HeaderText="Actual GVM" />
            <asp:BoundField DataField="GVM_Allowed_Weight" HeaderText="Allowed GVM" />
            <asp:BoundField DataField="Overload_GVM_Weight" HeaderText="Overload" />
            <asp:BoundField DataField="Overload_GVM_Fee" HeaderText="Fee" DataFormatString="{0:0}" />
            <asp:BoundField DataField="GVM_Surcharge_Amount" HeaderText="GVM surcharge" />
        </Columns>
    </asp:GridView>
    <table>
        <tr><td><asp:Label ID="lblTotal_PerFee" runat="server" Text="Total Permit Fee" /></td><td><asp:Label ID="lblTF" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_PerFee" runat="server" Text="Permit Fee" /></td><td><asp:Label ID="lblPFee" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lblSurcharges" runat="server" Text="Surcharges" /></td><td><asp:Label ID="lblSF" runat="server" /></td></tr>
        <tr id="trppf" runat="server" visible="false"><td>Permit fee paid</td><td><asp:Label ID="lblppf" runat="server" /></td></tr>
        <tr id="trrppf" runat="server" visible="false"><td colspan="2">Paid permit fees are deducted from the permit fee.</td></tr>
        <tr id="trsf" runat="server" visible="false"><td>Surcharge paid</td><td><asp:Label ID="lblpsf" runat="server" /></td></tr>
        <tr id="trrsf" runat="server" visible="false"><td colspan="2">Paid surcharges are deducted from the surcharges.</td></tr>
        <tr><td><asp:Label ID="lbl_TotalFee" runat="server" Text="Total Fee (USD)" /></td><td><asp:Label ID="lbltotF" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_Mean" runat="server" Text="Mean" /></td><td><asp:Label ID="lblMean" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_SBuying" runat="server" Text="Spot buying" /></td><td><asp:Label ID="lblBuy" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_SSelling" runat="server" Text="Spot selling" /></td><td><asp:Label ID="lblSell" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_RefNo" runat="server" Text="Invoice No" /></td><td><asp:Label ID="iRef" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_One" runat="server" Text="1 USD" /></td><td><asp:Label ID="lblUSD" runat="server" /> TZS
            <asp:Label ID="lbl_AsOn" runat="server" Text="as on" /> <asp:Label ID="lblDate" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbl_Total_Permit_Fee" runat="server" Text="Total Permit Fee" /></td>
            <td><asp:Label ID="lbltot" runat="server" /> USD x <asp:Label ID="lbltzs" runat="server" /> = <asp:Label ID="lbltottzs" runat="server" /> TZS</td></tr>
    </table>
    <asp:Button ID="btnPay" runat="server" Text="Pay" OnClick="btnPay_Click" />
</asp:Content>
