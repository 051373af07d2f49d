<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Dashboard_Old.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Dashboard_Old" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Dashboard</h2>
            <asp:Chart ID="chEmp" runat="server">
                <Series>
                    <asp:Series Name="Series1">
                        <Points>
                            <asp:DataPoint LegendText="Inbox" />
                            <asp:DataPoint LegendText="Outbox" />
                        </Points>
                    </asp:Series>
                </Series>
                <ChartAreas>
                    <asp:ChartArea Name="Area1" />
                </ChartAreas>
            </asp:Chart>
            <table>
                <tr><td>Inbox <asp:Label ID="lblinc" runat="server" /></td>
                    <td>Outbox <asp:Label ID="lblout" runat="server" /></td>
                    <td id="tddse" runat="server">Waiting for permit issuing <asp:Label ID="lblpi" runat="server" /></td>
                    <td id="lbltdwpi" runat="server"><asp:Label ID="lblwpi" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
