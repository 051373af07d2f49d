<%@ Page Title="Abnormal/Wide Load Permit" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="OptReportsAB.aspx.cs" Inherits="PresentationLayer.Admin.OptReportsAB" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Abnormal/Wide Load Permit</h2>
    <asp:LinkButton ID="lnkViewOTdetails" runat="server" CausesValidation="false" OnClick="lnkViewOTdetails_Click">Transporter details</asp:LinkButton>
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
</asp:Content>
