<%@ Page Title="Assign screens" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="AssignScreens.aspx.cs" Inherits="PresentationLayer.Admin.AssignScreens" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Assign screens</h2>
    <p>Designation<br />
        <asp:DropDownList ID="ddlDesig" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDesig_SelectedIndexChanged">
            <asp:ListItem Value="0">Select Designation</asp:ListItem>
            <asp:ListItem Value="1">ALC</asp:ListItem>
            <asp:ListItem Value="2">ALE</asp:ListItem>
            <asp:ListItem Value="3">ADS</asp:ListItem>
            <asp:ListItem Value="4">DSE</asp:ListItem>
            <asp:ListItem Value="5">DPS</asp:ListItem>
            <asp:ListItem Value="6">PS</asp:ListItem>
            <asp:ListItem Value="7">DM</asp:ListItem>
            <asp:ListItem Value="8">Minister</asp:ListItem>
            <asp:ListItem Value="11">SE</asp:ListItem>
            <asp:ListItem Value="12">Police</asp:ListItem>
            <asp:ListItem Value="13">Weighbridge</asp:ListItem>
        </asp:DropDownList>
        <asp:RequiredFieldValidator ID="rfvDesig" runat="server" ControlToValidate="ddlDesig" InitialValue="0" ErrorMessage="Select the designation" Display="Dynamic" /></p>
    <asp:CheckBoxList ID="chkOpt" runat="server" RepeatColumns="3">
        <asp:ListItem>Forward to ALE</asp:ListItem>
        <asp:ListItem>Forward to ADS</asp:ListItem>
        <asp:ListItem>Return to ALC</asp:ListItem>
        <asp:ListItem>Forward to DSE</asp:ListItem>
        <asp:ListItem>Return to ALE</asp:ListItem>
        <asp:ListItem>Approve for Payment</asp:ListItem>
        <asp:ListItem>Approve/Issue Permit</asp:ListItem>
        <asp:ListItem>Forward to DPS</asp:ListItem>
        <asp:ListItem>Forward to PS (from DSE)</asp:ListItem>
        <asp:ListItem>Return to ADS</asp:ListItem>
        <asp:ListItem>Return to Transporter</asp:ListItem>
        <asp:ListItem>Forward to PS (from DPS)</asp:ListItem>
        <asp:ListItem>Return to DSE (from DPS)</asp:ListItem>
        <asp:ListItem>Forward to Deputy Minister</asp:ListItem>
        <asp:ListItem>Forward to Minister (from PS)</asp:ListItem>
        <asp:ListItem>Return to DSE (from PS)</asp:ListItem>
        <asp:ListItem>Forward to Minister (from DM)</asp:ListItem>
        <asp:ListItem>Return to PS (from DM)</asp:ListItem>
        <asp:ListItem>Return to PS (from Minister)</asp:ListItem>
        <asp:ListItem>Return to Deputy Minister</asp:ListItem>
        <asp:ListItem>Weighbridge Verification</asp:ListItem>
        <asp:ListItem>Outbox</asp:ListItem>
        <asp:ListItem>Assign User</asp:ListItem>
        <asp:ListItem>Transporter Details</asp:ListItem>
        <asp:ListItem>Change Password</asp:ListItem>
        <asp:ListItem>Category</asp:ListItem>
        <asp:ListItem>Department</asp:ListItem>
        <asp:ListItem>Axles Configuration</asp:ListItem>
        <asp:ListItem>Overload Fee for Axles</asp:ListItem>
        <asp:ListItem>Overload Fee for GVM</asp:ListItem>
        <asp:ListItem>Permit Vehicle</asp:ListItem>
        <asp:ListItem>Escort Vehicle</asp:ListItem>
        <asp:ListItem>Users</asp:ListItem>
        <asp:ListItem>Permit Fee</asp:ListItem>
        <asp:ListItem>Permit Surcharge</asp:ListItem>
        <asp:ListItem>Permit Validity</asp:ListItem>
        <asp:ListItem>TANESCO Height</asp:ListItem>
        <asp:ListItem>Audit Trail</asp:ListItem>
        <asp:ListItem>Reports</asp:ListItem>
        <asp:ListItem>Dynamic Reports</asp:ListItem>
        <asp:ListItem>Access Rights</asp:ListItem>
    </asp:CheckBoxList>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
</asp:Content>
