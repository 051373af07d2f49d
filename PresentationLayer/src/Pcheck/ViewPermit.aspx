<%@ Page Title="Permit" Language="C#" MasterPageFile="~/Default1_ops.Master" AutoEventWireup="true" CodeBehind="ViewPermit.aspx.cs" Inherits="PresentationLayer.Pcheck.ViewPermit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Permit</h2>
            <p><a class='navigationbar' href='SearchPermit.aspx'>Search Permit</a><asp:Label ID="lblview" runat="server" /></p>
            <table>
                <tr id="trgalc" runat="server"><td>Permit No.</td><td><asp:Label ID="lblPermit" runat="server" /></td><td>Application No.</td><td><asp:Label ID="lblAppNo" runat="server" /></td></tr>
                <tr><td>Date</td><td><asp:Label ID="lblTD" runat="server" /></td><td>Permit fee</td><td><asp:Label ID="lblPF" runat="server" /></td></tr>
                <tr><td>Surcharge</td><td><asp:Label ID="lblSC" runat="server" /></td><td>Fee date</td><td><asp:Label ID="lblPFD" runat="server" /></td></tr>
            </table>
            <h3><asp:Label ID="lblCargo" runat="server" Text="Vehicle and cargo" /></h3>
            <table>
                <tr><td>Vehicle type</td><td><asp:Label ID="lblCtype" runat="server" Visible="false" /><asp:Label ID="lblVN" runat="server" /></td></tr>
                <tr id="tr2" runat="server"><td><asp:Label ID="Label1" runat="server" Text="Truck type" /></td><td><asp:Label ID="lblCName" runat="server" /></td></tr>
                <tr><td>Cargo details</td><td><asp:Label ID="lblCDetails" runat="server" /></td></tr>
            </table>
            <table><asp:PlaceHolder ID="phAxel" runat="server" /></table>
            <table>
                <tr><td>Axle configuration</td><td><asp:Label ID="lblAC" runat="server" /></td></tr>
                <tr><td>Axle weights</td><td><asp:PlaceHolder ID="phPermit" runat="server" /></td></tr>
                <tr><td>Total weight (kg)</td><td><asp:Label ID="lblWT" runat="server" /></td></tr>
                <tr><td>From</td><td><asp:Label ID="lblFrom" runat="server" /></td></tr>
                <tr><td>To</td><td><asp:Label ID="lblTo" runat="server" /></td></tr>
                <tr><td>Via</td><td><asp:Label ID="lblVia" runat="server" /></td></tr>
                <tr><td>Length (m)</td><td><asp:Label ID="lblLength" runat="server" /></td></tr>
                <tr><td>Height (m)</td><td><asp:Label ID="lblHeight" runat="server" /></td></tr>
                <tr><td>Width (m)</td><td><asp:Label ID="lblWidth" runat="server" /></td></tr>
            </table>
            <table>
                <tr id="tr1" runat="server"><td>Cargo drawings</td><td><asp:LinkButton ID="lnkImages" runat="server" OnClick="lnkImages_Click" CausesValidation="false" /></td></tr>
                <tr id="trWeight" runat="server" visible="false"><td>Weight ticket</td><td><asp:LinkButton ID="lnkTan" runat="server" OnClick="lnkTan_Click" CausesValidation="false" /></td></tr>
                <tr id="trgWeight" runat="server" visible="false"><td colspan="2"></td></tr>
                <tr id="trPolice" runat="server" visible="false"><td>Letter from the traffic police</td><td><asp:LinkButton ID="lnkPolice" runat="server" OnClick="lnkPolice_Click" CausesValidation="false" /></td></tr>
                <tr id="trgPolice" runat="server" visible="false"><td colspan="2"></td></tr>
                <tr id="trnop" runat="server" visible="false"><td>Number of police</td><td><asp:Label ID="lblNOP" runat="server" /></td></tr>
                <tr id="trgnop" runat="server" visible="false"><td colspan="2"></td></tr>
                <tr id="trnov" runat="server" visible="false"><td>Number of escort vehicles</td><td><asp:Label ID="lblNOV" runat="server" /></td></tr>
                <tr id="trgnov" runat="server" visible="false"><td colspan="2"></td></tr>
                <tr id="trTanesco" runat="server" visible="false"><td>TANESCO letter</td><td><asp:LinkButton ID="lnkTanesco" runat="server" OnClick="lnkTanesco_Click" CausesValidation="false" /></td></tr>
                <tr id="trgTanesco" runat="server" visible="false"><td colspan="2"></td></tr>
                <tr id="trRoute" runat="server" visible="false"><td>Route survey report</td><td><asp:LinkButton ID="lnkRoute" runat="server" OnClick="lnkRoute_Click" CausesValidation="false" /></td></tr>
                <tr id="trgRoute" runat="server" visible="false"><td colspan="2"></td></tr>
                <tr id="trAdvg" runat="server" visible="false"><td>Advertisement</td><td><asp:LinkButton ID="lnkAdvg" runat="server" OnClick="lnkAdvg_Click" CausesValidation="false" /></td></tr>
                <tr id="trgAdvg" runat="server" visible="false"><td colspan="2"></td></tr>
            </table>
            <table><asp:PlaceHolder ID="phEscort" runat="server" /></table>
            <asp:GridView ID="gvSurcharge" runat="server" AutoGenerateColumns="false" EmptyDataText="No axle overload">
                <Columns>
                    <asp:BoundField DataField="Axel_No" HeaderText="Axle" />
                    <asp:BoundField DataField="Axel_Actual_Weight" HeaderText="Actual weight" />
                    <asp:BoundField DataField="Axel_Allowed_Weight" HeaderText="Allowed weight" />
                    <asp:BoundField DataField="Overload_Weight" HeaderText="Overload" />
                    <asp:BoundField DataField="Fees" HeaderText="Fee" />
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvGVM" runat="server" AutoGenerateColumns="false" EmptyDataText="No gross mass overload">
                <Columns>
                    <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
                    <asp:BoundField DataField="GVM_Actual_Weight" HeaderText="Actual GVM" />
                    <asp:BoundField DataField="GVM_Allowed_Weight" HeaderText="Allowed GVM" />
                    <asp:BoundField DataField="Overload_GVM_Weight" HeaderText="Overload" />
                    <asp:BoundField DataField="Overload_GVM_Fee" HeaderText="Fee" />
                </Columns>
            </asp:GridView>
            <table>
                <tr><td>Permit fee</td><td><asp:Label ID="lblPFee" runat="server" /></td></tr>
                <tr><td>Surcharge</td><td><asp:Label ID="lblSF" runat="server" /></td></tr>
                <tr><td>Total</td><td><asp:Label ID="lblTF" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
