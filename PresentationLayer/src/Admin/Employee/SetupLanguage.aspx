<%@ Page Title="Language" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupLanguage.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupLanguage" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Language (Swahili captions of the transporter screens)</h2>
            <p>Screen <asp:DropDownList ID="ddlPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPage_SelectedIndexChanged">
                <asp:ListItem Value="">Select</asp:ListItem>
                <asp:ListItem>Registration</asp:ListItem>
            </asp:DropDownList>
                <asp:RequiredFieldValidator ID="rfvPage" runat="server" ControlToValidate="ddlPage" ErrorMessage="Select the screen" Display="Dynamic" /></p>
            <fieldset id="fsReg" runat="server" visible="false">
                <table>
                    <tr><td><asp:TextBox ID="lblTrans" runat="server" ReadOnly="true" Text="Transporter" /></td><td><asp:TextBox ID="txtTrans" runat="server" /><asp:RequiredFieldValidator ID="rfvTrans" runat="server" ControlToValidate="txtTrans" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="lblReg" runat="server" ReadOnly="true" Text="Registration" /></td><td><asp:TextBox ID="txtReg" runat="server" /><asp:RequiredFieldValidator ID="rfvReg" runat="server" ControlToValidate="txtReg" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="lblTType" runat="server" ReadOnly="true" Text="Transporter Type" /></td><td><asp:TextBox ID="txtTType" runat="server" /><asp:RequiredFieldValidator ID="rfvTType" runat="server" ControlToValidate="txtTType" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox1" runat="server" ReadOnly="true" Text="Company Name" /></td><td><asp:TextBox ID="txtCN" runat="server" /><asp:RequiredFieldValidator ID="rfvCN" runat="server" ControlToValidate="txtCN" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox3" runat="server" ReadOnly="true" Text="TIN" /></td><td><asp:TextBox ID="txtTIN" runat="server" /><asp:RequiredFieldValidator ID="rfvTIN" runat="server" ControlToValidate="txtTIN" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox5" runat="server" ReadOnly="true" Text="Contact Person" /></td><td><asp:TextBox ID="txtContact" runat="server" /><asp:RequiredFieldValidator ID="rfvContact" runat="server" ControlToValidate="txtContact" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox7" runat="server" ReadOnly="true" Text="Title" /></td><td><asp:TextBox ID="txtTitle" runat="server" /><asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox9" runat="server" ReadOnly="true" Text="P.O. Box" /></td><td><asp:TextBox ID="txtPO" runat="server" /><asp:RequiredFieldValidator ID="rfvPO" runat="server" ControlToValidate="txtPO" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox11" runat="server" ReadOnly="true" Text="City" /></td><td><asp:TextBox ID="txtCity" runat="server" /><asp:RequiredFieldValidator ID="rfvCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox13" runat="server" ReadOnly="true" Text="Country" /></td><td><asp:TextBox ID="txtCountry" runat="server" /><asp:RequiredFieldValidator ID="rfvCountry" runat="server" ControlToValidate="txtCountry" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox15" runat="server" ReadOnly="true" Text="Zip" /></td><td><asp:TextBox ID="txtZip" runat="server" /><asp:RequiredFieldValidator ID="rfvZip" runat="server" ControlToValidate="txtZip" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox17" runat="server" ReadOnly="true" Text="Address" /></td><td><asp:TextBox ID="txtAdd2" runat="server" /><asp:RequiredFieldValidator ID="rfvAdd2" runat="server" ControlToValidate="txtAdd2" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox19" runat="server" ReadOnly="true" Text="Mobile" /></td><td><asp:TextBox ID="txtMobile" runat="server" /><asp:RequiredFieldValidator ID="rfvMobile" runat="server" ControlToValidate="txtMobile" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox21" runat="server" ReadOnly="true" Text="Land Line" /></td><td><asp:TextBox ID="txtLand" runat="server" /><asp:RequiredFieldValidator ID="rfvLand" runat="server" ControlToValidate="txtLand" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox23" runat="server" ReadOnly="true" Text="Email" /></td><td><asp:TextBox ID="txtEmail" runat="server" /><asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox25" runat="server" ReadOnly="true" Text="Captcha" /></td><td><asp:TextBox ID="txtCaptcha" runat="server" /><asp:RequiredFieldValidator ID="rfvCaptcha" runat="server" ControlToValidate="txtCaptcha" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox27" runat="server" ReadOnly="true" Text="Register" /></td><td><asp:TextBox ID="txtRegister" runat="server" /><asp:RequiredFieldValidator ID="rfvRegister" runat="server" ControlToValidate="txtRegister" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                    <tr><td><asp:TextBox ID="TextBox29" runat="server" ReadOnly="true" Text="Cancel" /></td><td><asp:TextBox ID="txtCancel" runat="server" /><asp:RequiredFieldValidator ID="rfvCancel" runat="server" ControlToValidate="txtCancel" ErrorMessage="Enter the caption" Display="Dynamic" /></td></tr>
                </table>
                <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" /> <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" /> <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" /> <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            </fieldset>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
