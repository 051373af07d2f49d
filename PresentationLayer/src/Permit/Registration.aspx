<%@ Page Title="Transporter registration" Language="C#" MasterPageFile="~/Default1_Plain.master" AutoEventWireup="true" CodeBehind="Registration.aspx.cs" Inherits="PresentationLayer.Permit.TransporterRegistration" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
       <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
    <h2><asp:Label ID="lblTrans" runat="server" Text="Transporter" /> <asp:Label ID="lblReg" runat="server" Text="Registration" /></h2>
    <table>
        <tr><td><asp:Label ID="lblTT" runat="server" Text="Transporter type" /></td><td>
            <asp:DropDownList ID="ddlTT" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTT_SelectedIndexChanged" CausesValidation="false">
                <asp:ListItem Value="1" Text="Company" />
                <asp:ListItem Value="0" Text="Individual" />
            </asp:DropDownList></td></tr>
        <tr id="tr1" runat="server"><td><asp:Label ID="lblCompany" runat="server" Text="Company name" /></td><td>
            <asp:TextBox ID="txtCompany" runat="server" MaxLength="200" />
            <asp:RequiredFieldValidator ID="rfvCompany" runat="server" ControlToValidate="txtCompany" ErrorMessage="Enter the company name" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblTIN" runat="server" Text="TIN" /></td><td>
            <asp:TextBox ID="txtTIN" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="rfvTIN" runat="server" ControlToValidate="txtTIN" ErrorMessage="Enter the TIN" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblCPN" runat="server" Text="Contact person" /></td><td>
            <asp:TextBox ID="txtCPN" runat="server" MaxLength="200" />
            <asp:RequiredFieldValidator ID="rfvCPN" runat="server" ControlToValidate="txtCPN" ErrorMessage="Enter the contact person" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblDesig" runat="server" Text="Title" /></td><td>
            <asp:TextBox ID="txtDesig" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="rfvDesig" runat="server" ControlToValidate="txtDesig" ErrorMessage="Enter your title" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblPB" runat="server" Text="P.O. Box" /></td><td>
            <asp:TextBox ID="txtADD1" runat="server" MaxLength="200" />
            <asp:RequiredFieldValidator ID="rfvADD1" runat="server" ControlToValidate="txtADD1" ErrorMessage="Enter the P.O. Box" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revADD1" runat="server" ControlToValidate="txtADD1" ErrorMessage="Letters, digits and . , / - only" Display="Dynamic" ValidationExpression="[\w\s.,/-]+" /></td></tr>
        <tr><td><asp:Label ID="lblCity" runat="server" Text="City" /></td><td>
            <asp:TextBox ID="txtCity" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="rfvCity" runat="server" ControlToValidate="txtCity" ErrorMessage="Enter the city" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblCountry" runat="server" Text="Country" /></td><td>
            <asp:DropDownList ID="ddlCountry" runat="server">
                <asp:ListItem>Tanzania</asp:ListItem>
                <asp:ListItem>Kenya</asp:ListItem>
                <asp:ListItem>Uganda</asp:ListItem>
                <asp:ListItem>Rwanda</asp:ListItem>
                <asp:ListItem>Burundi</asp:ListItem>
                <asp:ListItem>Democratic Republic of the Congo</asp:ListItem>
                <asp:ListItem>Zambia</asp:ListItem>
                <asp:ListItem>Malawi</asp:ListItem>
                <asp:ListItem>Mozambique</asp:ListItem>
                <asp:ListItem>South Africa</asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="lblPostal" runat="server" Text="Postal code" /></td><td>
            <asp:TextBox ID="txtPostal" runat="server" MaxLength="50" /></td></tr>
        <tr><td><asp:Label ID="lblADD2" runat="server" Text="Address" /></td><td>
            <asp:TextBox ID="txtADD2" runat="server" MaxLength="200" /></td></tr>
        <tr><td><asp:Label ID="lblMobile" runat="server" Text="Mobile" /></td><td>
            <asp:TextBox ID="txtWork" runat="server" MaxLength="15" />
            <asp:RequiredFieldValidator ID="rfvWork" runat="server" ControlToValidate="txtWork" ErrorMessage="Enter the mobile number" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revWork" runat="server" ControlToValidate="txtWork" ErrorMessage="Digits only" Display="Dynamic" ValidationExpression="[0-9]{7,15}" /></td></tr>
        <tr><td><asp:Label ID="lblLand" runat="server" Text="Landline" /></td><td>
            <asp:TextBox ID="txtHome" runat="server" MaxLength="15" />
            <asp:RegularExpressionValidator ID="revHome" runat="server" ControlToValidate="txtHome" ErrorMessage="Digits only" Display="Dynamic" ValidationExpression="[0-9]{7,15}" /></td></tr>
        <tr><td><asp:Label ID="lblEmail" runat="server" Text="E-mail" /></td><td>
            <asp:TextBox ID="txtEmail" runat="server" MaxLength="200" />
            <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter your e-mail" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter a valid e-mail" Display="Dynamic"
                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></td></tr>
        <tr><td><asp:Label ID="lblCaptcha" runat="server" Text="Type the code shown" /></td><td>
            <asp:Image ID="imgCaptcha" runat="server" AlternateText="Code" />
            <asp:ImageButton ID="imgCaptcha1" runat="server" ImageUrl="~/Images/refresh.png" AlternateText="New code" OnClick="imgCaptcha1_Click" CausesValidation="false" /><br />
            <asp:TextBox ID="txtCaptcha" runat="server" MaxLength="6" autocomplete="off" />
            <asp:RequiredFieldValidator ID="rfvCaptcha" runat="server" ControlToValidate="txtCaptcha" ErrorMessage="Enter the code" Display="Dynamic" />
            <asp:CustomValidator ID="cvCaptcha" runat="server" ControlToValidate="txtCaptcha" OnServerValidate="cvCaptcha_ServerValidate" ErrorMessage="The code does not match the image" Display="Dynamic" /></td></tr>
    </table>
    <p><asp:Button ID="btnReg" runat="server" Text="Register" OnClick="btnReg_Click" />
       <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCan_Click" CausesValidation="false" /></p>
    <p><a href="../Default.aspx">Back to sign in</a></p>
</asp:Content>
