<%@ Page Title="Daily Transaction" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="OptReports2.aspx.cs" Inherits="PresentationLayer.Admin.OptReports2" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Daily Transaction</h2>
    <asp:LinkButton ID="lnkViewOTdetails" runat="server" CausesValidation="false" OnClick="lnkViewOTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="Label4" runat="server" Text="Category" />
    <asp:DropDownList ID="DropDailyTransactCategory" runat="server" />
    <asp:Label ID="lblDoprRpr" runat="server" Text="Date From" />
    <asp:TextBox ID="rpttxtdtDateFrom" runat="server" />
    <asp:ImageButton ID="rptImgBtndtDateFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="rptdtCalendarExtender1" runat="server" TargetControlID="rpttxtdtDateFrom" Format="MM/dd/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="rpttxtdtDateFrom" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="rpttxtdtDateFrom" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
    <asp:Label ID="Ladateto" runat="server" Text="Date To" />
    <asp:TextBox ID="rpttxtdtDateTo" runat="server" />
    <asp:ImageButton ID="rptImgBtndtDateTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="rptdtCalendarExtender2" runat="server" TargetControlID="rpttxtdtDateTo" Format="MM/dd/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="rpttxtdtDateTo" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="rpttxtdtDateTo" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
    <asp:CompareValidator ID="cmpval1" runat="server" ControlToValidate="rpttxtdtDateFrom" ControlToCompare="rpttxtdtDateTo" Operator="LessThanEqual" Type="Date" ErrorMessage="&quot;Date From&quot; should be less or equal to &quot;Date To&quot;" Display="Dynamic" />
    <asp:Label ID="Label5" runat="server" Text="Transporter" />
    <asp:DropDownList ID="DropDownDailyTransaction" runat="server" />
    <asp:TextBox ID="txtDailyTransaction" runat="server" />
    <asp:Button ID="btnDTTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnDTTsearch_Click" />
    <asp:Button ID="btndtRunReport" runat="server" Text="Run Report" OnClick="btndtRunReport_Click" />
    <asp:Button ID="btndtDownloadPdf" runat="server" Text="Download PDF" OnClick="btndtDownloadPdf_Click" />
    <asp:Button ID="btnDExcel" runat="server" Text="Excel" OnClick="btnDExcel_Click" />
    <asp:Label ID="lbldalyt" runat="server" />
    <asp:GridView ID="GVDailyTransaction" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GVDailyTransaction_PageIndexChanging" OnRowDataBound="GVDailyTransaction_RowDataBound">
        <Columns>
            <asp:BoundField DataField="S.no" HeaderText="S.No" />
            <asp:BoundField DataField="permit_app_no" HeaderText="Application No" />
            <asp:BoundField DataField="posted_date" HeaderText="Application Date" />
            <asp:BoundField DataField="transporter_name" HeaderText="Transporter Name" />
            <asp:BoundField DataField="cargo" HeaderText="Cargo" />
            <asp:BoundField DataField="cargo_details" HeaderText="Cargo Details" />
            <asp:BoundField DataField="registration_no" HeaderText="Registration No" />
            <asp:BoundField DataField="axle_configuration" HeaderText="Axle Configuration" />
            <asp:BoundField DataField="total_length" HeaderText="Length" />
            <asp:BoundField DataField="total_width" HeaderText="Width" />
            <asp:BoundField DataField="total_height" HeaderText="Height" />
            <asp:BoundField DataField="total_weight" HeaderText="Weight" />
            <asp:BoundField DataField="route_from" HeaderText="Route From" />
            <asp:BoundField DataField="route_to" HeaderText="Route To" />
            <asp:BoundField DataField="route_via" HeaderText="Route Via" />
            <asp:BoundField DataField="status" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
