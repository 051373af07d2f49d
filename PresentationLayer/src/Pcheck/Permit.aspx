<%@ Page Title="Permit" Language="C#" MasterPageFile="~/Default1_ops.Master" AutoEventWireup="true" CodeBehind="Permit.aspx.cs" Inherits="PresentationLayer.Pcheck.Permit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Permit</h2>
    <asp:PlaceHolder ID="phBarCode" runat="server" />
    <p><asp:Label ID="lblsn" runat="server" /><br /><asp:Label ID="lblEFF" runat="server" /><br /><asp:Label ID="lblEXD" runat="server" /></p>
    <table>
        <tr><td>Vehicle registration</td><td><asp:Label ID="lblVLN" runat="server" /></td><td>Permit type</td><td><asp:Label ID="lblTPE" runat="server" /></td><td>Year/month</td><td><asp:Label ID="lblYM" runat="server" /></td></tr>
        <tr><td colspan="6"><asp:Label ID="lblLen" runat="server" /> <asp:Label ID="lblWid" runat="server" /> <asp:Label ID="lblHei" runat="server" /> <asp:Label ID="lblWei" runat="server" /></td></tr>
    </table>
    <p><asp:Label ID="lblroute" runat="server" /></p>
    <p><asp:Label ID="lbldays" runat="server" /></p>
    <table>
        <tr><td>Registration No(s).</td><td><asp:Label ID="lblreg" runat="server" /></td></tr>
        <tr><td>Load</td><td><asp:Label ID="lblABN" runat="server" /> <asp:Label ID="lblhp" runat="server" /></td></tr>
        <tr><td>Cargo</td><td><asp:Label ID="lblcargo" runat="server" /></td></tr>
        <tr><td>Axle configuration</td><td><asp:Label ID="lblac" runat="server" /></td></tr>
        <tr><td>Dimensions L x W x H (m)</td><td><asp:Label ID="lbldim" runat="server" /></td></tr>
        <tr><td>Gross weight (tonnes)</td><td><asp:Label ID="lblgross" runat="server" /></td></tr>
    </table>
    <p><asp:Label ID="lblauth" runat="server" /></p>
    <p><asp:Label ID="lblregi" runat="server" /></p>
    <p><asp:Label ID="lblescort" runat="server" /></p>
    <p><asp:Label ID="lblfee" runat="server" /></p>
    <p><asp:Label ID="lblsur" runat="server" /></p>
    <p><asp:Label ID="lbloff" runat="server" /><br /><asp:Label ID="lbloff1" runat="server" /></p>
    <asp:Literal ID="ltadd" runat="server" />
    <asp:Label ID="lblCtype" runat="server" Visible="false" />
    <fieldset id="fsAttach" runat="server" visible="false">
        <legend>Attachments</legend>
        <table><asp:PlaceHolder ID="phHorse" runat="server" /></table>
        <table>
            <tr id="trHire" runat="server" visible="false"><td><asp:Label ID="lblEHire" runat="server" Text="Hire agreement" /></td><td><asp:LinkButton ID="lnkHire" runat="server" OnClick="lnkHire_Click" CausesValidation="false" /></td></tr>
            <tr id="trgHire" runat="server" visible="false"><td colspan="2"></td></tr>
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
    <fieldset id="fsTrans" runat="server" visible="false">
        <legend>Letter from the ministry</legend>
        <asp:LinkButton ID="lnkTrans" runat="server" OnClick="lnkTrans_Click" CausesValidation="false" />
    </fieldset>
    <fieldset id="fsWB" runat="server">
        <legend>Verification</legend>
        <table>
            <tr><td>Region</td><td><asp:Label ID="lblRg" runat="server" /></td></tr>
            <tr><td>Weighbridge station</td><td><asp:Label ID="lblWBS" runat="server" /></td></tr>
            <tr><td>Weighbridge</td><td><asp:Label ID="lblWB" runat="server" /></td></tr>
            <tr><td>Full name</td><td><asp:TextBox ID="txtFullName" runat="server" />
                <asp:RequiredFieldValidator ID="rfv4" runat="server" ControlToValidate="txtFullName" ErrorMessage="Enter your full name" Display="Dynamic" /></td></tr>
            <tr><td>Title / comments</td><td><asp:TextBox ID="txtTitle" runat="server" />
                <asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="Enter your title" Display="Dynamic" /></td></tr>
        </table>
        <p><asp:Button ID="btnSubmit" runat="server" Text="Verify" OnClick="btnSubmit_Click" Visible="false" /></p>
    </fieldset>
</asp:Content>
