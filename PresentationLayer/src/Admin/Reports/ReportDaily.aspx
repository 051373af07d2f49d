<%@ Page Title="Daily and Monthly Fees" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="ReportDaily.aspx.cs" Inherits="PresentationLayer.Admin.Reports.ReportDaily" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Daily and Monthly Fees</h2>
    <asp:UpdatePanel ID="upReportDaily" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnExport" /></Triggers>
        <ContentTemplate>
            Year <asp:DropDownList ID="ddlYear" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem>2020</asp:ListItem><asp:ListItem>2021</asp:ListItem><asp:ListItem>2022</asp:ListItem><asp:ListItem>2023</asp:ListItem><asp:ListItem>2024</asp:ListItem><asp:ListItem>2025</asp:ListItem><asp:ListItem>2026</asp:ListItem><asp:ListItem>2027</asp:ListItem><asp:ListItem>2028</asp:ListItem><asp:ListItem>2029</asp:ListItem><asp:ListItem>2030</asp:ListItem></asp:DropDownList>
            Month <asp:DropDownList ID="ddlMonth" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="1">January</asp:ListItem><asp:ListItem Value="2">February</asp:ListItem><asp:ListItem Value="3">March</asp:ListItem><asp:ListItem Value="4">April</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">June</asp:ListItem><asp:ListItem Value="7">July</asp:ListItem><asp:ListItem Value="8">August</asp:ListItem><asp:ListItem Value="9">September</asp:ListItem><asp:ListItem Value="10">October</asp:ListItem><asp:ListItem Value="11">November</asp:ListItem><asp:ListItem Value="12">December</asp:ListItem></asp:DropDownList>
            <asp:GridView ID="gvDaily" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvDaily_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="Application_Submit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:TemplateField HeaderText="Permit Fee"><ItemTemplate><%# Eval("Permit_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblPFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Surcharge Fee"><ItemTemplate><%# Eval("Surcharge_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblSFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Total"><ItemTemplate><%# Eval("HTotal") %></ItemTemplate><FooterTemplate><asp:Label ID="lblTTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvMonthly" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvMonthly_RowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="Month" HeaderText="Month" />
                    <asp:TemplateField HeaderText="Permit Fee"><ItemTemplate><%# Eval("Permit_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblPFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Surcharge Fee"><ItemTemplate><%# Eval("Surcharge_Fee") %></ItemTemplate><FooterTemplate><asp:Label ID="lblSFTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Total"><ItemTemplate><%# Eval("HTotal") %></ItemTemplate><FooterTemplate><asp:Label ID="lblTTotal" runat="server" /></FooterTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:Button ID="btnExport" runat="server" Text="Excel" OnClick="btnExport_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
