<%@ Page Title="Personal data" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="UpdateInfo.aspx.cs" Inherits="PresentationLayer.Permit.UpdateInfo" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <p><asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
               <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
            <h2><asp:Label ID="lblView" runat="server" Text="Personal data" /></h2>
            <table>
                <tr><td><asp:Label ID="lblTT" runat="server" Text="Transporter type" /></td><td>
                    <asp:TextBox ID="txtTT" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvTT" runat="server" ControlToValidate="txtTT" ErrorMessage="Transporter type missing" Display="Dynamic" /></td></tr>
                <tr id="tr1" runat="server"><td><asp:Label ID="lblCompany" runat="server" Text="Company name" /></td><td>
                    <asp:TextBox ID="txtCompany" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvCompany" runat="server" ControlToValidate="txtCompany" ErrorMessage="Company name missing" Display="Dynamic" /></td></tr>
                <tr id="tr2" runat="server"><td><asp:Label ID="lblTIN" runat="server" Text="TIN" /></td><td>
                    <asp:TextBox ID="txtTIN" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvTIN" runat="server" ControlToValidate="txtTIN" ErrorMessage="TIN missing" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblCPN" runat="server" Text="Contact person" /></td><td>
                    <asp:TextBox ID="txtCPN" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvCPN" runat="server" ControlToValidate="txtCPN" ErrorMessage="Contact person missing" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblDesig" runat="server" Text="Title" /></td><td>
                    <asp:TextBox ID="txtDesig" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvDesig" runat="server" ControlToValidate="txtDesig" ErrorMessage="Title missing" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblPB" runat="server" Text="P.O. Box" /></td><td>
                    <asp:TextBox ID="txtADD1" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvADD1" runat="server" ControlToValidate="txtADD1" ErrorMessage="P.O. Box missing" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revADD1" runat="server" ControlToValidate="txtADD1" ErrorMessage="Letters, digits and . , / - only" Display="Dynamic" ValidationExpression="[\w\s.,/-]+" /></td></tr>
                <tr><td><asp:Label ID="lblCity" runat="server" Text="City" /></td><td>
                    <asp:TextBox ID="txtCity" runat="server" MaxLength="100" />
                    <asp:RequiredFieldValidator ID="rfvCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Enter the city" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblCountry" runat="server" Text="Country" /></td><td>
                    <asp:TextBox ID="txtCountry" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvCountry" runat="server" ControlToValidate="txtCountry" ErrorMessage="Country missing" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblPostal" runat="server" Text="Postal code" /></td><td>
                    <asp:TextBox ID="txtPostal" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblADD2" runat="server" Text="Address" /></td><td>
                    <asp:TextBox ID="txtADD2" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblMobile" runat="server" Text="Mobile" /></td><td>
                    <asp:TextBox ID="txtWork" runat="server" MaxLength="15" />
                    <asp:RequiredFieldValidator ID="rfvWork" runat="server" ControlToValidate="txtWork" ErrorMessage="Enter the mobile number" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revWork" runat="server" ControlToValidate="txtWork" ErrorMessage="Digits only" Display="Dynamic" ValidationExpression="[0-9]{7,15}" /></td></tr>
                <tr><td><asp:Label ID="lblLand" runat="server" Text="Landline" /></td><td>
                    <asp:TextBox ID="txtHome" runat="server" MaxLength="15" />
                    <asp:RegularExpressionValidator ID="revHome" runat="server" ControlToValidate="txtHome" ErrorMessage="Digits only" Display="Dynamic" ValidationExpression="[0-9]{7,15}" /></td></tr>
                <tr><td><asp:Label ID="lblEm" runat="server" Text="E-mail" /></td><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
                <tr id="trcaptcha" runat="server"><td><asp:Label ID="lblCaptcha" runat="server" Text="Type the code shown" /></td><td>
                    <asp:TextBox ID="txtCaptcha" runat="server" MaxLength="6" autocomplete="off" />
                    <asp:RequiredFieldValidator ID="rfvCaptcha" runat="server" ControlToValidate="txtCaptcha" ErrorMessage="Enter the code" Display="Dynamic" />
                    <asp:CustomValidator ID="cvCaptcha" runat="server" ControlToValidate="txtCaptcha" OnServerValidate="cvCaptcha_ServerValidate" ErrorMessage="The code does not match the image" Display="Dynamic" /></td></tr>
                <tr id="trrcap" runat="server"><td></td><td><asp:Image ID="imgCaptcha" runat="server" AlternateText="Code" /></td></tr>
                <tr id="trcp" runat="server"><td></td><td>
                    <asp:ImageButton ID="imgCaptcha1" runat="server" ImageUrl="~/Images/refresh.png" AlternateText="New code" OnClick="imgCaptcha1_Click" CausesValidation="false" /></td></tr>
                <tr id="trrcp" runat="server"><td></td><td>
                    <asp:Button ID="btnReg" runat="server" Text="Update" OnClick="btnReg_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClientClick="window.location='Dashboard.aspx'; return false;" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
