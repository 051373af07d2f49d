<%@ Page Title="Abnormal/Wide Load Permit" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="OptReportsAB1.aspx.cs" Inherits="PresentationLayer.Admin.Employee.OptReportsAB1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Abnormal/Wide Load Permit</h2>
    <asp:Label ID="lbldesi" runat="server" />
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
    <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="ALPTextBox2" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
    <asp:Label ID="lblAbnormalLoad" runat="server" Text="Transporter" />
    <asp:DropDownList ID="DrpAbnormalLoad" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtAbnormalLoad" runat="server" />
    <asp:Button ID="btnALPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnALPTsearch_Click" />
    <asp:Button ID="btnRunPermit" runat="server" Text="Run Report" OnClick="btnRunPermit_Click" />
    <asp:Button ID="tntDownloadPermit" runat="server" Text="Download PDF" OnClick="tntDownloadPermit_Click" />
    <asp:Button ID="btnAExcel" runat="server" Text="Excel" OnClick="btnAExcel_Click" />
    <asp:Label ID="lblALP" runat="server" />
    <asp:GridView ID="gvALPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="gvALPermit_PageIndexChanging">
        <Columns>
            <asp:TemplateField HeaderText="S.No"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Permit_No" HeaderText="Permit No" />
            <asp:BoundField DataField="Permit_Date" HeaderText="Permit Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Application_Date" HeaderText="Application Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter Name" />
            <asp:BoundField DataField="Address1" HeaderText="Address" />
            <asp:BoundField DataField="Registration_No" HeaderText="Registration No" />
            <asp:BoundField DataField="Axle_Configuration" HeaderText="Axle Configuration" />
            <asp:BoundField DataField="Cargo" HeaderText="Cargo" />
            <asp:BoundField DataField="Total_Length" HeaderText="Length" />
            <asp:BoundField DataField="Total_Width" HeaderText="Width" />
            <asp:BoundField DataField="Total_Height" HeaderText="Height" />
            <asp:BoundField DataField="Total_Weight" HeaderText="Weight" />
            <asp:BoundField DataField="Route_From" HeaderText="Route From" />
            <asp:BoundField DataField="Route_To" HeaderText="Route To" />
            <asp:BoundField DataField="Route_Via" HeaderText="Route Via" />
            <asp:BoundField DataField="Authorized" HeaderText="Authorized By" />
        </Columns>
    </asp:GridView>
</asp:Content>
