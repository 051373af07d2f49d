<%@ Page Title="Reports" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="ReportsAll.aspx.cs" Inherits="PresentationLayer.Admin.Reports.ReportsAll" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Reports</h2>
    <asp:UpdatePanel ID="upReportDaily" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnExport" /></Triggers>
        <ContentTemplate>
            Report <asp:DropDownList ID="ddlReports" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="invoice">Invoices</asp:ListItem><asp:ListItem Value="dtr">Daily Transactions</asp:ListItem><asp:ListItem Value="abn">Abnormal Load Permits</asp:ListItem><asp:ListItem Value="drp">Daily Payments</asp:ListItem></asp:DropDownList>
            <asp:GridView ID="gvInvoice" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvInvoice_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="Permit_Application_No" HeaderText="Application No" />
                    <asp:BoundField DataField="Application_Submit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:TemplateField HeaderText="Permit Fee"><ItemTemplate><%# Eval("Permit_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblPFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Surcharge Fee"><ItemTemplate><%# Eval("Surcharge_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblSFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Total"><ItemTemplate><%# Eval("HTotal") %></ItemTemplate><FooterTemplate><asp:Label ID="lblTTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Control_No" HeaderText="Control No" />
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvdtr" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvdtr_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="Permit_Application_No" HeaderText="Application No" />
                    <asp:BoundField DataField="Application_Submit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:TemplateField HeaderText="Permit Fee"><ItemTemplate><%# Eval("Permit_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblPFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Surcharge Fee"><ItemTemplate><%# Eval("Surcharge_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblSFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvabn" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:BoundField DataField="Permit_No" HeaderText="Permit No" />
                    <asp:BoundField DataField="Permit_Application_No" HeaderText="Application No" />
                    <asp:BoundField DataField="Permit_Date" HeaderText="Permit Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter Name" />
                    <asp:BoundField DataField="Route_From" HeaderText="Route From" />
                    <asp:BoundField DataField="Route_To" HeaderText="Route To" />
                    <asp:BoundField DataField="Total_Weight" HeaderText="Weight" />
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvdrp" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:BoundField DataField="Permit_Application_No" HeaderText="Application No" />
                    <asp:BoundField DataField="Payment_Date" HeaderText="Payment Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Amount" HeaderText="Amount" />
                    <asp:BoundField DataField="Receipt_No" HeaderText="Receipt No" />
                    <asp:BoundField DataField="Control_Num" HeaderText="Control No" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:Button ID="btnExport" runat="server" Text="Excel" OnClick="btnExport_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
