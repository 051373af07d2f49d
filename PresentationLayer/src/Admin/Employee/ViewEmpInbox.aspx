<%@ Page Title="View employee application" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="ViewEmpInbox.aspx.cs" Inherits="PresentationLayer.Admin.Employee.ViewEmpInbox" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a class='navigationbar' href='ViewEmpApp.aspx'>Employees Inbox</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblview1" runat="server" /></p>
    <h2><asp:Label ID="lbldesi" runat="server" />Application <asp:Label ID="lblapp" runat="server" /></h2>
    <p><asp:LinkButton ID="lnkAddSch" runat="server" OnClick="lnkAddSch_Click" CausesValidation="false">Travel schedule</asp:LinkButton>
        <%-- the code's own handler for a transporter's request to modify an issued permit (it reads the transporter's session) --%>
        <asp:LinkButton ID="lnkModify" runat="server" OnClick="lnkModify_Click" CausesValidation="false" Visible="false">Modify permit</asp:LinkButton></p>
    <table>
        <tr><td>Vehicle type</td><td><asp:Label ID="lblCtype" runat="server" Visible="false" /> <asp:TextBox ID="lblVN" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Application date</td><td><asp:TextBox ID="lblADate" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Date of transport</td><td><asp:TextBox ID="lblJDate" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Length (m)</td><td><asp:TextBox ID="lblLength" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Height (m)</td><td><asp:TextBox ID="lblHeight" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Width (m)</td><td><asp:TextBox ID="lblWidth" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Axle configuration</td><td><asp:TextBox ID="lblAC" runat="server" ReadOnly="true" /></td></tr>
    </table>
    <p>Vehicle registration</p>
    <asp:PlaceHolder ID="phAxel" runat="server" />
    <p>Axle weights</p>
    <asp:PlaceHolder ID="phPermit" runat="server" />
    <table>
        <tr><td>Total weight (kg)</td><td><asp:TextBox ID="lblWT" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Cargo name</td><td><asp:TextBox ID="lblCName" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Cargo details</td><td><asp:TextBox ID="lblCDetails" runat="server" ReadOnly="true" /></td></tr>
        <tr id="trnop" runat="server"><td>Number of police</td><td><asp:TextBox ID="lblNOP" runat="server" ReadOnly="true" /></td></tr>
        <tr id="trgnop" runat="server"><td colspan="2"></td></tr>
        <tr id="trnov" runat="server"><td>Number of escort vehicles</td><td><asp:TextBox ID="lblNOV" runat="server" ReadOnly="true" /></td></tr>
        <tr id="trgnov" runat="server"><td colspan="2"></td></tr>
        <tr><td>From</td><td><asp:TextBox ID="lblFrom" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>To</td><td><asp:TextBox ID="lblTo" runat="server" ReadOnly="true" /></td></tr>
        <tr><td>Via</td><td><asp:TextBox ID="lblVia" runat="server" ReadOnly="true" /></td></tr>
    </table>
    <fieldset id="fsEscort" runat="server" visible="false">
        <legend>Escort vehicles</legend>
        <asp:PlaceHolder ID="phEscort" runat="server" />
    </fieldset>
    <fieldset id="fsAttach" runat="server" visible="false">
        <legend>Attachments</legend>
        <table>
            <tr id="trDraw" runat="server" visible="false"><td>Cargo drawings</td><td><asp:LinkButton ID="lnkImages" runat="server" OnClick="lnkImages_Click" CausesValidation="false" /></td></tr>
            <tr id="trgDraw" runat="server" visible="false"><td colspan="2"></td></tr>
            <tr id="trWeight" runat="server" visible="false"><td>Weight ticket</td><td><asp:LinkButton ID="lnkTan" runat="server" OnClick="lnkTan_Click" CausesValidation="false" /></td></tr>
            <tr id="trgWeight" runat="server" visible="false"><td colspan="2"></td></tr>
            <tr id="trPolice" runat="server" visible="false"><td>Letter from the traffic police</td><td><asp:LinkButton ID="lnkPolice" runat="server" OnClick="lnkPolice_Click" CausesValidation="false" /></td></tr>
            <tr id="trgPolice" runat="server" visible="false"><td colspan="2"></td></tr>
            <tr id="trTanesco" runat="server" visible="false"><td>TANESCO letter</td><td><asp:LinkButton ID="lnkTanesco" runat="server" OnClick="lnkTanesco_Click" CausesValidation="false" /></td></tr>
            <tr id="trgTanesco" runat="server" visible="false"><td colspan="2"></td></tr>
            <tr id="trRoute" runat="server" visible="false"><td>Route survey report</td><td><asp:LinkButton ID="lnkRoute" runat="server" OnClick="lnkRoute_Click" CausesValidation="false" /></td></tr>
            <tr id="trgRoute" runat="server" visible="false"><td colspan="2"></td></tr>
            <tr id="trAdvg" runat="server" visible="false"><td>Advertisement</td><td><asp:LinkButton ID="lnkAdvg" runat="server" OnClick="lnkAdvg_Click" CausesValidation="false" /></td></tr>
            <tr id="trgAdvg" runat="server" visible="false"><td colspan="2"></td></tr>
        </table>
    </fieldset>
    <fieldset id="fsFee" runat="server" visible="false">
        <legend>Surcharges and fee</legend>
        <asp:GridView ID="gvSurcharge" runat="server" AutoGenerateColumns="false" OnRowDataBound="schRowDataBound" EmptyDataText="No axle overload">
            <Columns>
                <asp:BoundField DataField="Axel_No" HeaderText="Axle" />
                <asp:BoundField DataField="Axel_Actual_Weight" HeaderText="Actual weight" />
                <asp:BoundField DataField="Axel_Allowed_Weight" HeaderText="Allowed weight" />
                <asp:BoundField DataField="Overload_Weight" HeaderText="Overload" />
                <asp:BoundField DataField="Fees" HeaderText="Fee" />
                <asp:BoundField DataField="Axel_Surcharge_Amount" HeaderText="Surcharge" />
            </Columns>
        </asp:GridView>
        <asp:GridView ID="gvGVM" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvmRowDataBound" EmptyDataText="No gross mass overload">
            <Columns>
                <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
                <asp:BoundField DataField="GVM_Actual_Weight" HeaderText="Actual GVM" />
                <asp:BoundField DataField="GVM_Allowed_Weight" HeaderText="Allowed GVM" />
                <asp:BoundField DataField="Overload_GVM_Weight" HeaderText="Overload" />
                <asp:BoundField DataField="Overload_GVM_Fee" HeaderText="Fee" />
                <asp:BoundField DataField="GVM_Surcharge_Amount" HeaderText="Surcharge" />
            </Columns>
        </asp:GridView>
        <table>
            <tr><td>Permit fee</td><td><asp:Label ID="lblPFee" runat="server" /></td></tr>
            <tr><td>Surcharge</td><td><asp:Label ID="lblSF" runat="server" /></td></tr>
            <tr><td>Total</td><td><asp:Label ID="lblTF" runat="server" /></td></tr>
        </table>
    </fieldset>
    <asp:GridView ID="gvComments" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No comments"
        OnPageIndexChanging="gvComments_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="FullName" HeaderText="By" />
            <asp:BoundField DataField="Designation" HeaderText="Designation" />
            <asp:BoundField DataField="Comments" HeaderText="Comments" />
            <asp:BoundField DataField="Status" HeaderText="Status" />
            <asp:BoundField DataField="Audit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
        </Columns>
    </asp:GridView>
</asp:Content>
