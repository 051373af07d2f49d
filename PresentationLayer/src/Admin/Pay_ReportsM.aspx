<%@ Page Title="Monthly Report" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="Pay_ReportsM.aspx.cs" Inherits="PresentationLayer.Admin.Pay_ReportsM" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Monthly Report</h2>
    <asp:LinkButton ID="lnkViewTdetails" runat="server" CausesValidation="false" OnClick="lnkViewTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="lblMonthlydtfrom" runat="server" Text="Month From" />
    <asp:TextBox ID="rpttxtMFrom" runat="server" />
    <asp:ImageButton ID="rptImgBtnMFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="rpttxtMFrom" Format="MM/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="rpttxtMFrom" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:Label ID="lblMonthlydtTo" runat="server" Text="Month To" />
    <asp:TextBox ID="rpttxtMTo" runat="server" />
    <asp:ImageButton ID="rptImgBtnMTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="rpttxtMTo" Format="MM/yyyy" />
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
</asp:Content>
