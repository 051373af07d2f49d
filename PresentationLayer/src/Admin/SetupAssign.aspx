<%@ Page Title="Access Rights" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupAssign.aspx.cs" Inherits="PresentationLayer.Admin.SetupAssign" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Access Rights</h2>
            <p>Designation<br />
                <asp:DropDownList ID="ddlDesig" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDesig_SelectedIndexChanged" />
                <asp:RequiredFieldValidator ID="rfvDesig" runat="server" ControlToValidate="ddlDesig" ErrorMessage="Select the designation" Display="Dynamic" /></p>
            <table>
                <tr><td><asp:CheckBox ID="chkFALE" runat="server" Text="Forward to ALE" /></td><td><asp:CheckBox ID="chkOutB" runat="server" Text="Outbox" /></td><td><asp:CheckBox ID="chkDept" runat="server" Text="Department" /></td></tr>
                <tr><td><asp:CheckBox ID="chkFADS" runat="server" Text="Forward to ADS" /></td><td><asp:CheckBox ID="chkReports" runat="server" Text="Reports" /></td><td><asp:CheckBox ID="chkUsers" runat="server" Text="Users" /></td></tr>
                <tr><td><asp:CheckBox ID="chkFWDE" runat="server" Text="Forward to Senior Engineer" /></td><td><asp:CheckBox ID="chkDR" runat="server" Text="Dynamic Reports" /></td><td><asp:CheckBox ID="chkCat" runat="server" Text="Category" /></td></tr>
                <tr><td><asp:CheckBox ID="chkFDSE" runat="server" Text="Forward to DSE" /></td><td><asp:CheckBox ID="chkCP" runat="server" Text="Change Password" /></td><td><asp:CheckBox ID="chkVC" runat="server" Text="Permit Vehicle" /></td></tr>
                <tr><td><asp:CheckBox ID="chkFDPS" runat="server" Text="Forward to DPS" /></td><td><asp:CheckBox ID="chkAT" runat="server" Text="Audit Trail" /></td><td><asp:CheckBox ID="chkAC" runat="server" Text="Axles Configuration" /></td></tr>
                <tr><td><asp:CheckBox ID="chkFPS" runat="server" Text="Forward to PS" /></td><td><asp:CheckBox ID="chkAU" runat="server" Text="Assign User" /></td><td><asp:CheckBox ID="chkOLA" runat="server" Text="Overload Fee for Axles" /></td></tr>
                <tr><td><asp:CheckBox ID="chkFDM" runat="server" Text="Forward to Deputy Minister" /></td><td><asp:CheckBox ID="chkTD" runat="server" Text="Transporter Details" /></td><td><asp:CheckBox ID="chkOLGVM" runat="server" Text="Overload Fee for GVM" /></td></tr>
                <tr><td><asp:CheckBox ID="chkFM" runat="server" Text="Forward to Minister" /></td><td><asp:CheckBox ID="chkAS" runat="server" Text="Access Rights" /></td><td><asp:CheckBox ID="chkEV" runat="server" Text="Escort Vehicle" /></td></tr>
                <tr><td><asp:CheckBox ID="chkRALC" runat="server" Text="Return to ALC" /></td><td><asp:CheckBox ID="chkArch" runat="server" Text="Archive" /></td><td><asp:CheckBox ID="chkPF" runat="server" Text="Permit Fee" /></td></tr>
                <tr><td><asp:CheckBox ID="chkRALE" runat="server" Text="Return to ALE" /></td><td><asp:CheckBox ID="chkAUS" runat="server" Text="Assign User (Admin)" /></td><td><asp:CheckBox ID="chkSurcharge" runat="server" Text="Permit Surcharge" /></td></tr>
                <tr><td><asp:CheckBox ID="chkRADS" runat="server" Text="Return to ADS" /></td><td><asp:CheckBox ID="chkRec" runat="server" Text="Reconciliation" /></td><td><asp:CheckBox ID="chkPD" runat="server" Text="Permit Validity" /></td></tr>
                <tr><td><asp:CheckBox ID="chkRETE" runat="server" Text="Return to Senior Engineer" /></td><td><asp:CheckBox ID="chkCan" runat="server" Text="Cancel Invoice" /></td><td><asp:CheckBox ID="chkTH" runat="server" Text="TANESCO Height" /></td></tr>
                <tr><td><asp:CheckBox ID="chkRDSE" runat="server" Text="Return to DSE" /></td><td><asp:CheckBox ID="chkResend" runat="server" Text="Resend Control No" /></td><td><asp:CheckBox ID="chkCargo" runat="server" Text="Cargo" /></td></tr>
                <tr><td><asp:CheckBox ID="chkRPS" runat="server" Text="Return to PS" /></td><td><asp:CheckBox ID="chkIValidity" runat="server" Text="Invoice Validity" /></td><td><asp:CheckBox ID="chkRDM" runat="server" Text="Return to Deputy Minister" /></td></tr>
                <tr><td><asp:CheckBox ID="chkDesig" runat="server" Text="Designation" /></td><td><asp:CheckBox ID="chkRA" runat="server" Text="Return to Transporter" /></td><td><asp:CheckBox ID="chketext" runat="server" Text="Email Text" /></td></tr>
                <tr><td><asp:CheckBox ID="chkAP" runat="server" Text="Approve for Payment" /></td><td><asp:CheckBox ID="chkstext" runat="server" Text="SMS Text" /></td><td><asp:CheckBox ID="chkIP" runat="server" Text="Approve/Issue Permit" /></td></tr>
                <tr><td><asp:CheckBox ID="chksmtp" runat="server" Text="SMTP Settings" /></td><td><asp:CheckBox ID="chksms" runat="server" Text="SMS Settings" /></td><td><asp:CheckBox ID="chktuse" runat="server" Text="Terms of Use" /></td></tr>
                <tr><td><asp:CheckBox ID="chklang" runat="server" Text="Language" /></td><td><asp:CheckBox ID="chkGrp" runat="server" Text="Groups" /></td><td><asp:CheckBox ID="chkWeight" runat="server" Text="Cargo by Weight" /></td></tr>
                <tr><td><asp:CheckBox ID="chkHang" runat="server" Text="Permitted Overhang" /></td><td><asp:CheckBox ID="chkNot" runat="server" Text="Notifications" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
