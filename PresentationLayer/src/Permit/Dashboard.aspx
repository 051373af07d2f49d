<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="Dashboard.aspx.cs" Inherits="PresentationLayer.Permit.Dashboard" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <p><asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
               <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
            <h2><asp:Label ID="lblDh" runat="server" Text="Dashboard" /></h2>
            <p><asp:Label ID="lblDv" runat="server" Text="View of your applications" /></p>
            <table>
                <tr><td><asp:Label ID="lblTA" runat="server" Text="Total Applications" /></td><td><asp:Label ID="lblall" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblIpro" runat="server" Text="In Process" /></td><td><asp:Label ID="lblpro" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblIRA" runat="server" Text="Returned to Applicant" /></td><td><asp:Label ID="lblra" runat="server" />
                    <asp:Image ID="imgNew2" runat="server" ImageUrl="~/Images/new_blink.gif" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="lblAPayment" runat="server" Text="Approved for Payment" /></td><td><asp:Label ID="lblapay" runat="server" />
                    <asp:Image ID="imgNew1" runat="server" ImageUrl="~/Images/new_blink.gif" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="lblAPer" runat="server" Text="Fee Paid" /></td><td><asp:Label ID="lblap" runat="server" />
                    <asp:Image ID="imgNew" runat="server" ImageUrl="~/Images/new_blink.gif" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="lblPRec" runat="server" Text="Permit Issued" /></td><td><asp:Label ID="lblpr" runat="server" /></td></tr>
            </table>
            <asp:Chart ID="chTrans" runat="server">
                <Series>
                    <asp:Series Name="Series1">
                        <Points>
                            <asp:DataPoint LegendText="In Process" />
                            <asp:DataPoint LegendText="Permit Issued" />
                            <asp:DataPoint LegendText="Fee Paid" />
                            <asp:DataPoint LegendText="Approved for Payment" />
                            <asp:DataPoint LegendText="Returned to Applicant" />
                        </Points>
                    </asp:Series>
                </Series>
                <ChartAreas>
                    <asp:ChartArea Name="Area1" />
                </ChartAreas>
            </asp:Chart>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
