<%@ Page Title="Payment Reports" Language="C#" MasterPageFile="~/Default_Emp.Master" AutoEventWireup="true" CodeBehind="Pay_Reports.aspx.cs" Inherits="PresentationLayer.RALRERIA.Pay_Reports" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Payment Reports</h2>
    <asp:LinkButton ID="lnkViewTdetails" runat="server" CausesValidation="false" OnClick="lnkViewTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="lblPheader" runat="server" />
    <table><tr>
        <td id="dailyTd" runat="server">
        <asp:LinkButton ID="lnkDaily" runat="server" CausesValidation="false" OnClick="lnkDaily_Click">Daily Payment</asp:LinkButton></td>
        <td id="monthlyTd" runat="server">
        <asp:LinkButton ID="lnkMonthly" runat="server" CausesValidation="false" OnClick="lnkMonthly_Click">Monthly Payment</asp:LinkButton></td>
        <td id="invoiceTd" runat="server">
        <asp:LinkButton ID="lnkInvoice" runat="server" CausesValidation="false" OnClick="lnkInvoice_Click">Invoice</asp:LinkButton></td>
    </tr></table>
    <asp:MultiView ID="MltVPayments" runat="server" ActiveViewIndex="0">
        <asp:View ID="DailyView" runat="server">
            <asp:Label ID="lbldatefrom" runat="server" Text="Date From" />
            <asp:TextBox ID="rpttxtDateFrom" runat="server" />
            <asp:ImageButton ID="rptImgBtnDateFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="rptCalendarExtender1" runat="server" TargetControlID="rpttxtDateFrom" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredPaymentDateFrom" runat="server" ControlToValidate="rpttxtDateFrom" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="Ladateto" runat="server" Text="Date To" />
            <asp:TextBox ID="rpttxtDateTo" runat="server" />
            <asp:ImageButton ID="rptImgBtnDateTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="rptCalendarExtender2" runat="server" TargetControlID="rpttxtDateTo" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="rpttxtDateTo" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="Ladateto0" runat="server" Text="Transporter" />
            <asp:DropDownList ID="DropDownTranspoter" runat="server" />
            <asp:TextBox ID="SearchTransporter" runat="server" />
            <asp:Button ID="btnDPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnDPTsearch_Click" />
            <asp:Label ID="lbldt" runat="server" />
            <asp:GridView ID="GridPaymentReport" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GridPaymentReport_PageIndexChanging" OnRowDataBound="GridPaymentReport_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="S.no" HeaderText="S.No" />
                    <asp:BoundField DataField="application_no" HeaderText="Application No" />
                    <asp:BoundField DataField="posted_date" HeaderText="Application Date" />
                    <asp:BoundField DataField="transporter_name" HeaderText="Transporter Name" />
                    <asp:BoundField DataField="submit_date" HeaderText="Invoice Date" />
                    <asp:BoundField DataField="permit_fee" HeaderText="Permit Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="surcharge_fee" HeaderText="Surcharge Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="total_fee" HeaderText="Total Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="amount" HeaderText="Amount Paid" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="payment_date" HeaderText="Payment Date" />
                    <asp:BoundField DataField="receipt_no" HeaderText="Receipt No" />
                    <asp:BoundField DataField="control_num" HeaderText="Control No" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnRunReport" runat="server" Text="Run Report" OnClick="btnRunReport_Click" />
            <asp:Button ID="btnDownloadPdf" runat="server" Text="Download PDF" OnClick="btnDownloadPdf_Click" />
            <asp:Button ID="btnDExcel" runat="server" Text="Excel" OnClick="btnDExcel_Click" />
        </asp:View>
        <asp:View ID="MonthlyView" runat="server">
            <asp:Label ID="lblMonthlydtfrom" runat="server" Text="Month From" />
            <asp:TextBox ID="rpttxtMFrom" runat="server" />
            <asp:ImageButton ID="rptImgBtnMFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="rpttxtMFrom" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="rpttxtMFrom" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="lblMonthlydtTo" runat="server" Text="Month To" />
            <asp:TextBox ID="rpttxtMTo" runat="server" />
            <asp:ImageButton ID="rptImgBtnMTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="rpttxtMTo" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="rpttxtMTo" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="Ladateto1" runat="server" Text="Transporter" />
            <asp:DropDownList ID="DropDownTranspoterMonthly" runat="server" />
            <asp:TextBox ID="SearchTransporterMonthly" runat="server" />
            <asp:Button ID="btnMPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnMPTsearch_Click" />
            <asp:Label ID="lblmon" runat="server" />
            <asp:GridView ID="GridViewMonthly" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GridViewMonthly_PageIndexChanging" OnRowDataBound="GridViewMonthly_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="S.no" HeaderText="S.No" />
                    <asp:BoundField DataField="Month" HeaderText="Month" />
                    <asp:BoundField DataField="permit_fee" HeaderText="Permit Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="surcharge_fee" HeaderText="Surcharge Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="Total" HeaderText="Total Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="amount" HeaderText="Amount Paid" DataFormatString="{0:N2}" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnRunMonthly" runat="server" Text="Run Report" OnClick="btnRunMonthly_Click" />
            <asp:Button ID="btnDownloadMonthly" runat="server" Text="Download PDF" OnClick="btnDownloadMonthly_Click" />
            <asp:Button ID="btnMExcel" runat="server" Text="Excel" OnClick="btnMExcel_Click" />
        </asp:View>
        <asp:View ID="InvoiceView" runat="server">
            <asp:Label ID="invoicelbldatefrom" runat="server" Text="Date From" />
            <asp:TextBox ID="invoicetxtDateFrom" runat="server" />
            <asp:ImageButton ID="invoiceImgBtnDateFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="invoiceCalendarExtender1" runat="server" TargetControlID="invoicetxtDateFrom" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="invoicetxtDateFrom" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="invoicelbldateto" runat="server" Text="Date To" />
            <asp:TextBox ID="invoicetxtDateTo" runat="server" />
            <asp:ImageButton ID="invoiceImgBtnDateTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="invoiceCalendarExtender2" runat="server" TargetControlID="invoicetxtDateTo" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="invoicetxtDateTo" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="Ladateto2" runat="server" Text="Transporter" />
            <asp:DropDownList ID="DropDownTranspoterInvoice" runat="server" />
            <asp:TextBox ID="SearchTransporterInvoice" runat="server" />
            <asp:Button ID="btnIPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnIPTsearch_Click" />
            <asp:Label ID="lbldateValidation" runat="server" />
            <asp:GridView ID="GridViewInvoice" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GridViewInvoice_PageIndexChanging" OnRowDataBound="GridViewInvoice_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="S.no" HeaderText="S.No" />
                    <asp:BoundField DataField="application_no" HeaderText="Application No" />
                    <asp:BoundField DataField="transporter_name" HeaderText="Transporter Name" />
                    <asp:BoundField DataField="invoice_no" HeaderText="Invoice No" />
                    <asp:BoundField DataField="submit_date" HeaderText="Invoice Date" />
                    <asp:BoundField DataField="permit_fee" HeaderText="Permit Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="surcharge_fee" HeaderText="Surcharge Fee" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="amount" HeaderText="Amount Paid" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="receipt_no" HeaderText="Receipt No" />
                    <asp:BoundField DataField="payment_date" HeaderText="Payment Date" />
                    <asp:BoundField DataField="total_weight" HeaderText="Weight" />
                    <asp:BoundField DataField="route_from" HeaderText="Route From" />
                    <asp:BoundField DataField="route_to" HeaderText="Route To" />
                    <asp:BoundField DataField="permit_no" HeaderText="Permit No" />
                    <asp:BoundField DataField="permit_date" HeaderText="Permit Date" />
                    <asp:BoundField DataField="control_num" HeaderText="Control No" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="BtnRunInvoice" runat="server" Text="Run Report" OnClick="BtnRunInvoice_Click" />
            <asp:Button ID="btnDonloadinvoice" runat="server" Text="Download PDF" OnClick="btnDonloadinvoice_Click" />
            <asp:Button ID="btnIExcel" runat="server" Text="Excel" OnClick="btnIExcel_Click" />
        </asp:View>
    </asp:MultiView>
</asp:Content>
