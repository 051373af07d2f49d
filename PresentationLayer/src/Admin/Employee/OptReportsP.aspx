<%@ Page Title="Permits Issued" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="OptReportsP.aspx.cs" Inherits="PresentationLayer.Admin.Employee.OptReportsP" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Permits Issued</h2>
    <asp:Label ID="lbldesi" runat="server" />
    <asp:LinkButton ID="lnkViewOTdetails" runat="server" CausesValidation="false" OnClick="lnkViewOTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="lblMonthlydtfrom" runat="server" Text="Month From" />
    <asp:TextBox ID="rpttxtMFroma" runat="server" />
    <asp:ImageButton ID="rptImgBtnMFroma" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender3a" runat="server" TargetControlID="rpttxtMFroma" Format="MM/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="rpttxtMFroma" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:Label ID="lblMonthlydtTo" runat="server" Text="Month To" />
    <asp:TextBox ID="rpttxtMToa" runat="server" />
    <asp:ImageButton ID="rptImgBtnMToa" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender4a" runat="server" TargetControlID="rpttxtMToa" Format="MM/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="rpttxtMToa" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:Label ID="lblAnnualTrans" runat="server" Text="Transporter" />
    <asp:DropDownList ID="DropAnnualTrans" runat="server" />
    <asp:TextBox ID="txtAnnualTrans" runat="server" />
    <asp:Button ID="btnARTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnARTsearch_Click" />
    <asp:Label ID="lblannual" runat="server" />
    <asp:Button ID="btnAnnualReport" runat="server" Text="Run Report" OnClick="btnAnnualReport_Click" />
    <asp:Button ID="btnDownloadAnnualReport" runat="server" Text="Download PDF" OnClick="btnDownloadAnnualReport_Click" />
    <asp:Button ID="btnANExcel" runat="server" Text="Excel" OnClick="btnANExcel_Click" />
    <asp:GridView ID="GvAnnual" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GvAnnual_PageIndexChanging" OnRowDataBound="GvAnnual_RowDataBound" ShowFooter="true">
        <Columns>
            <asp:BoundField DataField="S.no" HeaderText="S.No" />
            <asp:BoundField DataField="year" HeaderText="Year" />
            <asp:BoundField DataField="Month" HeaderText="Month" />
            <asp:BoundField DataField="ttr" HeaderText="Permits Issued" />
            <asp:BoundField DataField="MonthNumeric" HeaderText="Month No" />
        </Columns>
    </asp:GridView>
</asp:Content>
