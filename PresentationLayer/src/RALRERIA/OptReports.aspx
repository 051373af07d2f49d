<%@ Page Title="Operational Reports" Language="C#" MasterPageFile="~/Default_Emp.Master" AutoEventWireup="true" CodeBehind="OptReports.aspx.cs" Inherits="PresentationLayer.RALRERIA.OptReports" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Operational Reports</h2>
    <asp:LinkButton ID="lnkViewOTdetails" runat="server" CausesValidation="false" OnClick="lnkViewOTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="lblPheader" runat="server" />
    <table><tr>
        <td id="DTreport" runat="server">
        <asp:LinkButton ID="lnkDailtransact" runat="server" CausesValidation="false" OnClick="lnkDailtransact_Click">Daily Transaction</asp:LinkButton></td>
        <td id="ALreport" runat="server">
        <asp:LinkButton ID="lnkloadpermit" runat="server" CausesValidation="false" OnClick="lnkloadpermit_Click">Abnormal/Wide Load Permit</asp:LinkButton></td>
        <td id="Dreport" runat="server">
        <asp:LinkButton ID="lnkAnnualReport" runat="server" CausesValidation="false" OnClick="lnkAnnualReport_Click">Permits Issued</asp:LinkButton></td>
    </tr></table>
    <asp:MultiView ID="MltOperational" runat="server" ActiveViewIndex="0">
        <asp:View ID="ViewDailyTransaction" runat="server">
            <asp:Label ID="Label4" runat="server" Text="Category" />
            <asp:DropDownList ID="DropDailyTransactCategory" runat="server" />
            <asp:Label ID="lblDoprRpr" runat="server" Text="Date From" />
            <asp:TextBox ID="rpttxtdtDateFrom" runat="server" />
            <asp:ImageButton ID="rptImgBtndtDateFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="rptdtCalendarExtender1" runat="server" TargetControlID="rpttxtdtDateFrom" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="rpttxtdtDateFrom" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="Ladateto" runat="server" Text="Date To" />
            <asp:TextBox ID="rpttxtdtDateTo" runat="server" />
            <asp:ImageButton ID="rptImgBtndtDateTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="rptdtCalendarExtender2" runat="server" TargetControlID="rpttxtdtDateTo" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="rpttxtdtDateTo" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="Label5" runat="server" Text="Transporter" />
            <asp:DropDownList ID="DropDownDailyTransaction" runat="server" />
            <asp:TextBox ID="txtDailyTransaction" runat="server" />
            <asp:Button ID="btnDTTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnDTTsearch_Click" />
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
            <asp:Button ID="btndtRunReport" runat="server" Text="Run Report" OnClick="btndtRunReport_Click" />
            <asp:Button ID="btndtDownloadPdf" runat="server" Text="Download PDF" OnClick="btndtDownloadPdf_Click" />
            <asp:Button ID="btnDExcel" runat="server" Text="Excel" OnClick="btnDExcel_Click" />
        </asp:View>
        <asp:View ID="ViewLoadPermit" runat="server">
            <asp:Label ID="Label2" runat="server" Text="Date From" />
            <asp:TextBox ID="ALPTextBox1" runat="server" />
            <asp:ImageButton ID="ALPImageButton1" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="ALPTextBox1" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ALPTextBox1" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="Label3" runat="server" Text="Date To" />
            <asp:TextBox ID="ALPTextBox2" runat="server" />
            <asp:ImageButton ID="ALPImageButton2" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="ALPTextBox2" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="ALPTextBox2" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="lblAbnormalLoad" runat="server" Text="Transporter" />
            <asp:DropDownList ID="DrpAbnormalLoad" runat="server" />
            <asp:TextBox ID="txtAbnormalLoad" runat="server" />
            <asp:Button ID="btnALPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnALPTsearch_Click" />
            <asp:Label ID="lblALP" runat="server" />
            <asp:GridView ID="gvALPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="gvALPermit_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="S.no" HeaderText="S.No" />
                    <asp:BoundField DataField="permit_no" HeaderText="Permit No" />
                    <asp:BoundField DataField="permit_date" HeaderText="Permit Date" />
                    <asp:BoundField DataField="application_date" HeaderText="Application Date" />
                    <asp:BoundField DataField="transporter_name" HeaderText="Transporter Name" />
                    <asp:BoundField DataField="address1" HeaderText="Address" />
                    <asp:BoundField DataField="registration_no" HeaderText="Registration No" />
                    <asp:BoundField DataField="axle_configuration" HeaderText="Axle Configuration" />
                    <asp:BoundField DataField="cargo" HeaderText="Cargo" />
                    <asp:BoundField DataField="total_length" HeaderText="Length" />
                    <asp:BoundField DataField="total_width" HeaderText="Width" />
                    <asp:BoundField DataField="total_height" HeaderText="Height" />
                    <asp:BoundField DataField="total_weight" HeaderText="Weight" />
                    <asp:BoundField DataField="route_from" HeaderText="Route From" />
                    <asp:BoundField DataField="route_to" HeaderText="Route To" />
                    <asp:BoundField DataField="route_via" HeaderText="Route Via" />
                    <asp:BoundField DataField="authorized" HeaderText="Authorized By" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnRunPermit" runat="server" Text="Run Report" OnClick="btnRunPermit_Click" />
            <asp:Button ID="tntDownloadPermit" runat="server" Text="Download PDF" OnClick="tntDownloadPermit_Click" />
            <asp:Button ID="btnAExcel" runat="server" Text="Excel" OnClick="btnAExcel_Click" />
        </asp:View>
        <asp:View ID="ViewAnnualReport" runat="server">
            <asp:Label ID="lblMonthlydtfrom" runat="server" Text="Month From" />
            <asp:TextBox ID="rpttxtMFroma" runat="server" />
            <asp:ImageButton ID="rptImgBtnMFroma" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender3a" runat="server" TargetControlID="rpttxtMFroma" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="rpttxtMFroma" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="lblMonthlydtTo" runat="server" Text="Month To" />
            <asp:TextBox ID="rpttxtMToa" runat="server" />
            <asp:ImageButton ID="rptImgBtnMToa" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender4a" runat="server" TargetControlID="rpttxtMToa" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="rpttxtMToa" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:Label ID="lblAnnualTrans" runat="server" Text="Transporter" />
            <asp:DropDownList ID="DropAnnualTrans" runat="server" />
            <asp:TextBox ID="txtAnnualTrans" runat="server" />
            <asp:Button ID="btnARTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnARTsearch_Click" />
            <asp:Label ID="lblannual" runat="server" />
            <asp:GridView ID="GvAnnual" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GvAnnual_PageIndexChanging" OnRowDataBound="GvAnnual_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="S.no" HeaderText="S.No" />
                    <asp:BoundField DataField="year" HeaderText="Year" />
                    <asp:BoundField DataField="Month" HeaderText="Month" />
                    <asp:BoundField DataField="ttr" HeaderText="Permits Issued" />
                    <asp:BoundField DataField="MonthNumeric" HeaderText="Month No" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnAnnualReport" runat="server" Text="Run Report" OnClick="btnAnnualReport_Click" />
            <asp:Button ID="btnDownloadAnnualReport" runat="server" Text="Download PDF" OnClick="btnDownloadAnnualReport_Click" />
            <asp:Button ID="btnANExcel" runat="server" Text="Excel" OnClick="btnANExcel_Click" />
        </asp:View>
    </asp:MultiView>
</asp:Content>
