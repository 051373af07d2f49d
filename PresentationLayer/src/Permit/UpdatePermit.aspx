<%@ Page Title="Edit application" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="UpdatePermit.aspx.cs" Inherits="PresentationLayer.Permit.UpdatePermit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
  <asp:UpdatePanel ID="upAPermit" runat="server">
    <Triggers><asp:PostBackTrigger ControlID="btnSubmit" /></Triggers>
    <ContentTemplate>
    <h2><asp:Label ID="lblAP" runat="server" Text="Edit application" /> <asp:Label ID="lbluapp" runat="server" /></h2>
    <p><asp:LinkButton ID="lnkeapp" runat="server" OnClick="lnkeapp_Click" CausesValidation="false">Reload the application</asp:LinkButton></p>
    <p><asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
       <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>

    <h3><asp:Label ID="lblVC" runat="server" Text="Vehicle and cargo details" /></h3>
    <table>
        <tr><td><asp:Label ID="lblCargo" runat="server" Text="Type of vehicle" /></td>
            <td><asp:DropDownList ID="ddlCargo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCargo_SelectedIndexChanged" CausesValidation="false" />
                <asp:RequiredFieldValidator ID="rfvCargo" runat="server" ControlToValidate="ddlCargo" ErrorMessage="Please select vehicle type" CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="tr2" runat="server"><td runat="server"><asp:Label ID="lblLease" runat="server" Text="Own or hired vehicle" /></td>
            <td runat="server"><asp:DropDownList ID="ddlVeh" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlVeh_SelectedIndexChanged" CausesValidation="false">
                    <asp:ListItem Value="1" Text="Own" />
                    <asp:ListItem Value="2" Text="Hire" />
                </asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlVeh" ErrorMessage="Please select own or hire" CssClass="red" Display="Dynamic" /></td></tr>
    </table>

    <h3><asp:Label ID="lblAPD" runat="server" Text="Applicant details" /></h3>
    <table>
        <tr><td><asp:Label ID="lblNApp" runat="server" Text="Name of applicant" /></td><td><asp:TextBox ID="txtOApp" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHApp" runat="server" Text="Name of hauler" Visible="false" /></td>
            <td><asp:TextBox ID="txtHApp" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHApp" runat="server" ControlToValidate="txtHApp" ErrorMessage="Please enter hauler name" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtHApp" ErrorMessage="Please enter valid name" CssClass="red" Display="Dynamic" Visible="false" ValidationExpression="^[a-zA-Z0-9\s\.,'&amp;-]+$" /></td></tr>
        <tr><td><asp:Label ID="lblSt" runat="server" Text="Street" /></td><td><asp:TextBox ID="txtOSt" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHSt" runat="server" Text="Street" Visible="false" /></td>
            <td><asp:TextBox ID="txtHSt" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHSt" runat="server" ControlToValidate="txtHSt" ErrorMessage="Please enter street" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator16" runat="server" ControlToValidate="txtHSt" ErrorMessage="Please enter valid street" CssClass="red" Display="Dynamic" Visible="false" ValidationExpression="^[a-zA-Z0-9\s\.,'/-]+$" /></td></tr>
        <tr><td><asp:Label ID="lblCity" runat="server" Text="City" /></td><td><asp:TextBox ID="txtOCity" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHCity" runat="server" Text="City" Visible="false" /></td>
            <td><asp:TextBox ID="txtHCity" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHCity" runat="server" ControlToValidate="txtHCity" ErrorMessage="Please enter city" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator17" runat="server" ControlToValidate="txtHCity" ErrorMessage="Please enter valid city" CssClass="red" Display="Dynamic" Visible="false" ValidationExpression="^[a-zA-Z\s\.-]+$" /></td></tr>
        <tr><td><asp:Label ID="lblZip" runat="server" Text="P.O. Box" /></td><td><asp:TextBox ID="txtOZip" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHZip" runat="server" Text="P.O. Box" Visible="false" /></td>
            <td><asp:TextBox ID="txtHZip" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHZip" runat="server" ControlToValidate="txtHZip" ErrorMessage="Please enter P.O. Box" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator19" runat="server" ControlToValidate="txtHZip" ErrorMessage="Please enter valid P.O. Box" CssClass="red" Display="Dynamic" Visible="false" ValidationExpression="^[a-zA-Z0-9\s\.-]+$" /></td></tr>
        <tr><td><asp:Label ID="lblCou" runat="server" Text="Country" /></td><td><asp:TextBox ID="txtOCou" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHCou" runat="server" Text="Country" Visible="false" /></td>
            <td><asp:TextBox ID="txtHCou" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHCou" runat="server" ControlToValidate="txtHCou" ErrorMessage="Please enter country" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator20" runat="server" ControlToValidate="txtHCou" ErrorMessage="Please enter valid country" CssClass="red" Display="Dynamic" Visible="false" ValidationExpression="^[a-zA-Z\s\.-]+$" /></td></tr>
        <tr><td><asp:Label ID="lblTel" runat="server" Text="Telephone" /></td><td><asp:TextBox ID="txtOTel" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHTel" runat="server" Text="Telephone" Visible="false" /></td>
            <td><asp:TextBox ID="txtHTel" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHTel" runat="server" ControlToValidate="txtHTel" ErrorMessage="Please enter telephone" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator22" runat="server" ControlToValidate="txtHTel" ErrorMessage="Please enter valid telephone" CssClass="red" Display="Dynamic" Visible="false" ValidationExpression="^[0-9+\s-]+$" /></td></tr>
        <tr><td><asp:Label ID="lblFax" runat="server" Text="Fax" /></td><td><asp:TextBox ID="txtOFax" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHFax" runat="server" Text="Fax" Visible="false" /></td>
            <td><asp:TextBox ID="txtHFax" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHFax" runat="server" ControlToValidate="txtHFax" ErrorMessage="Please enter fax" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator23" runat="server" ControlToValidate="txtHFax" ErrorMessage="Please enter valid fax" CssClass="red" Display="Dynamic" Visible="false" ValidationExpression="^[0-9+\s-]+$" /></td></tr>
        <tr><td><asp:Label ID="lblEmail" runat="server" Text="E-mail" /></td><td><asp:TextBox ID="txtOEmail" runat="server" ReadOnly="true" /></td>
            <td><asp:Label ID="lblHEmail" runat="server" Text="E-mail" Visible="false" /></td>
            <td><asp:TextBox ID="txtHEmail" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvHEmail" runat="server" ControlToValidate="txtHEmail" ErrorMessage="Please enter e-mail" CssClass="red" Display="Dynamic" Visible="false" />
                <asp:RegularExpressionValidator ID="rev1" runat="server" ControlToValidate="txtHEmail" ErrorMessage="Please enter valid e-mail" CssClass="red" Display="Dynamic"
                    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></td></tr>
    </table>

    <h3><asp:Label ID="lblLInfo" runat="server" Text="Load information" /></h3>
    <table>
        <tr><td><asp:Label ID="lblLType" runat="server" Text="Load type" /></td>
            <td><asp:DropDownList ID="ddlDCargo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDCargo_SelectedIndexChanged" CausesValidation="false" />
                <asp:RequiredFieldValidator ID="rfvDCargo" runat="server" ControlToValidate="ddlDCargo" ErrorMessage="Please select load type" CssClass="red" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblLCat" runat="server" Text="Load category" /></td>
            <td><asp:DropDownList ID="ddlLoad" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLoad_SelectedIndexChanged" CausesValidation="false" />
                <asp:RequiredFieldValidator ID="rfvLoad" runat="server" ControlToValidate="ddlLoad" ErrorMessage="Please select load category" CssClass="red" Display="Dynamic" /></td></tr>
        <tr><td id="tdin" runat="server" visible="false"><asp:Label ID="lblUD" runat="server" Text="Upload document" /></td>
            <td id="tddin" runat="server" visible="false"><asp:LinkButton ID="lnkEIND" runat="server" OnClick="lnkEIND_Click" CausesValidation="false" /> <asp:FileUpload ID="fuIND" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator10" runat="server" ControlToValidate="fuIND" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cvIND" runat="server" ControlToValidate="fuIND" OnServerValidate="cvIND_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblTCN" runat="server" Text="Cargo name" /></td>
            <td><asp:DropDownList ID="ddlCName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCName_SelectedIndexChanged" CausesValidation="false" />
                <asp:RequiredFieldValidator ID="rfvCName" runat="server" ControlToValidate="ddlCName" ErrorMessage="Please select cargo name" CssClass="red" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblCReg" runat="server" Text="Registration No. of the towed vehicle" Visible="false" /></td>
            <td><asp:TextBox ID="txtCReg" runat="server" Visible="false" />
                <asp:RequiredFieldValidator ID="rfvCReg" runat="server" ControlToValidate="txtCReg" ErrorMessage="Please enter registration number" CssClass="red" Display="Dynamic" Visible="false" /></td></tr>
        <tr><td><asp:Label ID="lblCD" runat="server" Text="Cargo details" /></td>
            <td><asp:TextBox ID="txtCDetails" runat="server" TextMode="MultiLine" />
                <asp:Label ID="lblCDetails" runat="server" Text="Please enter cargo details" CssClass="red" Visible="false" /></td></tr>
        <tr><td><asp:Label ID="lblTP" runat="server" Text="Driver's mobile number" /></td>
            <td><asp:TextBox ID="txtCD" runat="server" Text="255" ReadOnly="true" Width="40" />
                <asp:TextBox ID="txtTP" runat="server" MaxLength="9" />
                <asp:RequiredFieldValidator ID="rfvTP" runat="server" ControlToValidate="txtTP" ErrorMessage="Please enter mobile number" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revPhone" runat="server" ControlToValidate="txtTP" ErrorMessage="Please enter 9 digits" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9]{9}$" /></td></tr>
    </table>
    <asp:PlaceHolder ID="phPermit" runat="server" />
    <table>
        <tr id="trnop" runat="server" visible="false"><td runat="server"><asp:Label ID="lblNumP" runat="server" Text="Number of police" /></td>
            <td runat="server"><asp:TextBox ID="txtNOP" runat="server" />
                <asp:RequiredFieldValidator ID="rfvNOP" runat="server" ControlToValidate="txtNOP" ErrorMessage="Please enter number of police" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revNOP" runat="server" ControlToValidate="txtNOP" ErrorMessage="Please enter valid number" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9]+$" /></td></tr>
        <tr id="trgnop" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
        <tr id="trnov" runat="server" visible="false"><td runat="server"><asp:Label ID="lblNumV" runat="server" Text="Number of police vehicles" /></td>
            <td runat="server"><asp:TextBox ID="txtNOV" runat="server" />
                <asp:RequiredFieldValidator ID="rfvNOV" runat="server" ControlToValidate="txtNOV" ErrorMessage="Please enter number of vehicles" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revNOV" runat="server" ControlToValidate="txtNOV" ErrorMessage="Please enter valid number" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9]+$" /></td></tr>
        <tr id="trgnov" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
    </table>

    <h3><asp:Label ID="lblJou" runat="server" Text="Journey" /></h3>
    <table>
        <tr><td><asp:Label ID="lblJD" runat="server" Text="Journey date" /></td>
            <td><asp:TextBox ID="txtJDate" runat="server" AutoPostBack="true" OnTextChanged="txtDate_TextChanged" CausesValidation="false" />
                <asp:ImageButton ID="iPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                <asp:RequiredFieldValidator ID="rfvJDate" runat="server" ControlToValidate="txtJDate" ErrorMessage="Please enter journey date" CssClass="red" Display="Dynamic" />
                <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtJDate" />
                <asp:CompareValidator ID="cmpJDate" runat="server" ControlToValidate="txtJDate" Operator="GreaterThanEqual" Type="Date" ValueToCompare='<%# DateTime.Now.ToShortDateString() %>'
                    ErrorMessage="Journey date should not be before today" CssClass="red" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblED" runat="server" Text="Permit valid until" /></td>
            <td><asp:TextBox ID="txtTo1" runat="server" ReadOnly="true" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator12" runat="server" ControlToValidate="txtTo1" ErrorMessage="Please enter journey date" CssClass="red" Display="Dynamic" /></td></tr>
    </table>

    <h3><asp:Label ID="lblTInfo" runat="server" Text="Dimensions" /></h3>
    <table>
        <tr><td></td><td><asp:Label ID="lblULaden" runat="server" Text="Unladen" /></td><td><asp:Label ID="lblLoad" runat="server" Text="Load" /></td><td><asp:Label ID="lblLaden" runat="server" Text="Laden" /></td></tr>
        <tr><td><asp:Label ID="lblDL" runat="server" Text="Length (m)" /></td>
            <td><asp:TextBox ID="txtLength2" runat="server" />
                <asp:RequiredFieldValidator ID="rfvLength" runat="server" ControlToValidate="txtLength2" ErrorMessage="Please enter length" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revLength2" runat="server" ControlToValidate="txtLength2" ErrorMessage="Please enter valid length" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td>
            <td><asp:TextBox ID="txtLength1" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="txtLength1" ErrorMessage="Please enter length" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtLength1" ErrorMessage="Please enter valid length" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td>
            <td><asp:TextBox ID="txtLength" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator13" runat="server" ControlToValidate="txtLength" ErrorMessage="Please enter length" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtLength" ErrorMessage="Please enter valid length" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
        <tr><td><asp:Label ID="lblDH" runat="server" Text="Height (m)" /></td>
            <td><asp:TextBox ID="txtHeight2" runat="server" />
                <asp:RequiredFieldValidator ID="rfvHeight" runat="server" ControlToValidate="txtHeight2" ErrorMessage="Please enter height" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revHeight" runat="server" ControlToValidate="txtHeight2" ErrorMessage="Please enter valid height" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td>
            <td><asp:TextBox ID="txtHeight1" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" ControlToValidate="txtHeight1" ErrorMessage="Please enter height" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator6" runat="server" ControlToValidate="txtHeight1" ErrorMessage="Please enter valid height" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td>
            <td><asp:TextBox ID="txtHeight" runat="server" AutoPostBack="true" OnTextChanged="txtHeight_TextChanged" CausesValidation="false" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" ControlToValidate="txtHeight" ErrorMessage="Please enter height" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator7" runat="server" ControlToValidate="txtHeight" ErrorMessage="Please enter valid height" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
        <tr><td><asp:Label ID="lblDW" runat="server" Text="Width (m)" /></td>
            <td><asp:TextBox ID="txtWidth2" runat="server" />
                <asp:RequiredFieldValidator ID="rfvWidth" runat="server" ControlToValidate="txtWidth2" ErrorMessage="Please enter width" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revWidth" runat="server" ControlToValidate="txtWidth2" ErrorMessage="Please enter valid width" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td>
            <td><asp:TextBox ID="txtWidth1" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator14" runat="server" ControlToValidate="txtWidth1" ErrorMessage="Please enter width" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtWidth1" ErrorMessage="Please enter valid width" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td>
            <td><asp:TextBox ID="txtWidth" runat="server" AutoPostBack="true" OnTextChanged="txtWidth_TextChanged" CausesValidation="false" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator15" runat="server" ControlToValidate="txtWidth" ErrorMessage="Please enter width" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="txtWidth" ErrorMessage="Please enter valid width" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
        <tr><td><asp:Label ID="lblMass" runat="server" Text="Mass (kg)" /></td>
            <td><asp:TextBox ID="txtMass2" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator20" runat="server" ControlToValidate="txtMass2" ErrorMessage="Please enter mass" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator8" runat="server" ControlToValidate="txtMass2" ErrorMessage="Please enter valid mass" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9]+$" /></td>
            <td><asp:TextBox ID="txtMass1" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" ControlToValidate="txtMass1" ErrorMessage="Please enter mass" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator11" runat="server" ControlToValidate="txtMass1" ErrorMessage="Please enter valid mass" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9]+$" /></td>
            <td><asp:TextBox ID="txtMass" runat="server" AutoPostBack="true" OnTextChanged="txtMass_TextChanged" CausesValidation="false" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator22" runat="server" ControlToValidate="txtMass" ErrorMessage="Please enter mass" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator12" runat="server" ControlToValidate="txtMass" ErrorMessage="Please enter valid mass" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9]+$" /></td></tr>
        <tr><td><asp:Label ID="lblORear" runat="server" Text="Overhang rear (m)" /></td>
            <td colspan="3"><asp:TextBox ID="txtHang" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator25" runat="server" ControlToValidate="txtHang" ErrorMessage="Please enter overhang" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator15" runat="server" ControlToValidate="txtHang" ErrorMessage="Please enter valid overhang" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
        <tr><td><asp:Label ID="lblOFront" runat="server" Text="Overhang front (m)" /></td>
            <td colspan="3"><asp:TextBox ID="txtHand" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator28" runat="server" ControlToValidate="txtHand" ErrorMessage="Please enter overhang" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator18" runat="server" ControlToValidate="txtHand" ErrorMessage="Please enter valid overhang" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
        <tr><td><asp:Label ID="lblORight" runat="server" Text="Overhang right (m)" /></td>
            <td colspan="3"><asp:TextBox ID="txtORight" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtORight" ErrorMessage="Please enter overhang" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator13" runat="server" ControlToValidate="txtORight" ErrorMessage="Please enter valid overhang" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
        <tr><td><asp:Label ID="lblOLeft" runat="server" Text="Overhang left (m)" /></td>
            <td colspan="3"><asp:TextBox ID="txtOLeft" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtOLeft" ErrorMessage="Please enter overhang" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator14" runat="server" ControlToValidate="txtOLeft" ErrorMessage="Please enter valid overhang" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
        <tr><td><asp:Label ID="lblDraw" runat="server" Text="Drawbar (m)" /></td>
            <td colspan="3"><asp:TextBox ID="txtFront" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator31" runat="server" ControlToValidate="txtFront" ErrorMessage="Please enter drawbar" CssClass="red" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator21" runat="server" ControlToValidate="txtFront" ErrorMessage="Please enter valid drawbar" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9.]+$" /></td></tr>
    </table>

    <h3><asp:Label ID="lblVConfig" runat="server" Text="Vehicle configuration" /></h3>
    <p><asp:Label ID="lblACF" runat="server" Text="Axle configuration" />
        <asp:DropDownList ID="ddlAC" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAC_SelectedIndexChanged" CausesValidation="false" />
        <asp:RequiredFieldValidator ID="rfvAC" runat="server" ControlToValidate="ddlAC" ErrorMessage="Please select axle configuration" CssClass="red" Display="Dynamic" /></p>
    <h4><asp:Label ID="lblVRD" runat="server" Text="Vehicle registration details" /></h4>
    <div><asp:PlaceHolder ID="phAxel" runat="server" /></div>
    <h4><asp:Label ID="lblAInfo" runat="server" Text="Axle information" /></h4>
    <table>
        <tr><th><asp:Label ID="lblANo" runat="server" Text="Axles" /></th><th><asp:Label ID="lblASpace" runat="server" Text="Axle spacing (m)" /></th>
            <th><asp:Label ID="lblRAL" runat="server" Text="Allowed axle load (kg)" /></th><th><asp:Label ID="lblAAL" runat="server" Text="Actual axle load (kg)" /></th></tr>
        <asp:PlaceHolder ID="phPermit1" runat="server" />
    </table>
    <p><asp:Label ID="lblTW" runat="server" Text="Total weight (kg)" />
        <asp:TextBox ID="txtWT" runat="server" ReadOnly="true" />
        <asp:RequiredFieldValidator ID="rfvWT" runat="server" ControlToValidate="txtWT" ErrorMessage="Please enter axle weights" CssClass="red" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="revWT" runat="server" ControlToValidate="txtWT" ErrorMessage="Please enter valid weight" CssClass="red" Display="Dynamic" ValidationExpression="^[0-9]+$" /></p>

    <h3><asp:Label ID="lblRoute" runat="server" Text="Route" /></h3>
    <table>
        <tr><td><asp:Label ID="lblF" runat="server" Text="From" /></td><td><asp:TextBox ID="txtFrom" runat="server" />
            <asp:RequiredFieldValidator ID="rfvFrom" runat="server" ControlToValidate="txtFrom" ErrorMessage="Please enter from" CssClass="red" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblT" runat="server" Text="To" /></td><td><asp:TextBox ID="txtTo" runat="server" />
            <asp:RequiredFieldValidator ID="rfvTo" runat="server" ControlToValidate="txtTo" ErrorMessage="Please enter to" CssClass="red" Display="Dynamic" /></td></tr>
        <tr><td><asp:Label ID="lblV" runat="server" Text="Via" /></td><td><asp:TextBox ID="txtVia" runat="server" />
            <asp:RequiredFieldValidator ID="rfvVia" runat="server" ControlToValidate="txtVia" ErrorMessage="Please enter via" CssClass="red" Display="Dynamic" /></td></tr>
    </table>

    <fieldset id="fsEscort" runat="server" visible="false">
        <legend><asp:Label ID="lblEV" runat="server" Text="Escort vehicles" /></legend>
        <asp:PlaceHolder ID="phEscort" runat="server" />
    </fieldset>

    <h3><asp:Label ID="lblAttach" runat="server" Text="Attachments" /></h3>
    <div><asp:PlaceHolder ID="phHorse" runat="server" /></div>
    <table>
        <tr id="trHire" runat="server" visible="false"><td runat="server"><asp:Label ID="lblEHire" runat="server" Text="Hire agreement" /></td>
            <td runat="server"><asp:LinkButton ID="lnkHire" runat="server" OnClick="lnkHire_Click" CausesValidation="false" /></td></tr>
        <tr><td><asp:Label ID="lblHire" runat="server" Text="Upload hire agreement" /></td>
            <td><asp:FileUpload ID="fuHire" runat="server" />
                <asp:Label ID="Label2" runat="server" Text="(for a hired vehicle)" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="fuHire" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cvHire" runat="server" ControlToValidate="fuHire" OnServerValidate="cvHire_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="treDraw" runat="server" visible="false"><td runat="server"><asp:Label ID="lblECID" runat="server" Text="Cargo image / drawings" /></td>
            <td runat="server"><asp:LinkButton ID="lnkImages" runat="server" OnClick="lnkImages_Click" CausesValidation="false" /></td></tr>
        <tr><td><asp:Label ID="lblCID" runat="server" Text="Upload cargo image / drawings" /></td>
            <td><asp:FileUpload ID="fuImages" runat="server" />
                <asp:Label ID="lblfuImages" runat="server" Text="Please upload cargo image / drawings" CssClass="red" Visible="false" />
                <asp:RegularExpressionValidator ID="revImages" runat="server" ControlToValidate="fuImages" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cvImages" runat="server" ControlToValidate="fuImages" OnServerValidate="cvImages_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="trEWeight" runat="server" visible="false"><td runat="server"><asp:Label ID="lblEWTT" runat="server" Text="Weight ticket" /></td>
            <td runat="server"><asp:LinkButton ID="lnkEWeight" runat="server" OnClick="lnkEWeight_Click" CausesValidation="false" /></td></tr>
        <tr id="trWeight" runat="server"><td runat="server"><asp:Label ID="lblWTT" runat="server" Text="Upload weight ticket" /></td>
            <td runat="server"><asp:FileUpload ID="fuTan" runat="server" />
                <asp:Label ID="lblfuTan" runat="server" Text="Please upload weight ticket" CssClass="red" Visible="false" />
                <asp:RegularExpressionValidator ID="revTan" runat="server" ControlToValidate="fuTan" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cvTan" runat="server" ControlToValidate="fuTan" OnServerValidate="cvTan_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="trgWeight" runat="server"><td runat="server" colspan="2"></td></tr>
        <tr id="trEPolice" runat="server" visible="false"><td runat="server"><asp:Label ID="lblECLP" runat="server" Text="Letter from the traffic police" /></td>
            <td runat="server"><asp:LinkButton ID="lnkEPolice" runat="server" OnClick="lnkEPolice_Click" CausesValidation="false" /></td></tr>
        <tr id="trPolice" runat="server" visible="false"><td runat="server"><asp:Label ID="lblCLP" runat="server" Text="Upload letter from the traffic police" /></td>
            <td runat="server"><asp:FileUpload ID="fuPolice" runat="server" />
                <asp:RegularExpressionValidator ID="revPolice" runat="server" ControlToValidate="fuPolice" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cvPolice" runat="server" ControlToValidate="fuPolice" OnServerValidate="cvPolice_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="trgPolice" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
        <tr id="trETanesco" runat="server" visible="false"><td runat="server"><asp:Label ID="lblECLT" runat="server" Text="Letter from TANESCO" /></td>
            <td runat="server"><asp:LinkButton ID="lnkETanesco" runat="server" OnClick="lnkETanesco_Click" CausesValidation="false" /></td></tr>
        <tr id="trTanesco" runat="server" visible="false"><td runat="server"><asp:Label ID="lblCLT" runat="server" Text="Upload letter from TANESCO" /></td>
            <td runat="server"><asp:FileUpload ID="fuTanesco" runat="server" />
                <asp:RegularExpressionValidator ID="revTanesco" runat="server" ControlToValidate="fuTanesco" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cvTanesco" runat="server" ControlToValidate="fuTanesco" OnServerValidate="cvTanesco_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="trgTanesco" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
        <tr id="trERoute" runat="server" visible="false"><td runat="server"><asp:Label ID="lblERS" runat="server" Text="Route survey report" /></td>
            <td runat="server"><asp:LinkButton ID="lnkERoute" runat="server" OnClick="lnkERoute_Click" CausesValidation="false" /></td></tr>
        <tr id="trgRoute" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
        <tr id="trEAdvg" runat="server" visible="false"><td runat="server"><asp:Label ID="lblEAdvg" runat="server" Text="Advertisement" /></td>
            <td runat="server"><asp:LinkButton ID="lnkEAdvg" runat="server" OnClick="lnkEAdvg_Click" CausesValidation="false" /></td></tr>
        <tr id="trAdvg" runat="server" visible="false"><td runat="server"><asp:Label ID="lblAdvg" runat="server" Text="Upload advertisement" /></td>
            <td runat="server"><asp:FileUpload ID="fuAdvg" runat="server" />
                <asp:RegularExpressionValidator ID="revAdvg" runat="server" ControlToValidate="fuAdvg" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cvAdvg" runat="server" ControlToValidate="fuAdvg" OnServerValidate="cvAdvg_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="trgAdvg" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
        <tr id="trEMass" runat="server" visible="false"><td runat="server"><asp:Label ID="Label5" runat="server" Text="Mass document" /></td>
            <td runat="server"><asp:LinkButton ID="lnkEMass" runat="server" OnClick="lnkEMass_Click" CausesValidation="false" /></td></tr>
        <tr id="trMass" runat="server" visible="false"><td runat="server"><asp:Label ID="lblMD" runat="server" Text="Upload mass document" /></td>
            <td runat="server"><asp:FileUpload ID="fuMass" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator9" runat="server" ControlToValidate="fuMass" CssClass="red" Display="Dynamic"
                    ErrorMessage="Supported file name should not contain Special Characters, Supported file formats are gif,jpg,jpeg,pdf,png,txt"
                    ValidationExpression="([a-zA-Z0-9\s_\.\-:])+(.png|.txt|.TXT|.PNG|.jpeg|.JPEG|.jpg|.JPG|.gif|.GIF|.pdf|.PDF)$" />
                <asp:CustomValidator ID="cuMass" runat="server" ControlToValidate="fuMass" OnServerValidate="cvMass_ServerValidate" ErrorMessage="File size should not be greater than 20 MB." CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="trgMass" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
    </table>

    <p><asp:Label ID="lblEBC" runat="server" Text="Enter the text in the box" /><br />
        <asp:TextBox ID="txtCaptcha" runat="server" MaxLength="6" />
        <asp:RequiredFieldValidator ID="rfvCaptcha" runat="server" ControlToValidate="txtCaptcha" ErrorMessage="Please enter the captcha" CssClass="red" Display="Dynamic" />
        <asp:CustomValidator ID="cvCaptcha" runat="server" ControlToValidate="txtCaptcha" OnServerValidate="cvCaptcha_ServerValidate" ErrorMessage="Invalid captcha" CssClass="red" Display="Dynamic" />
        <asp:Image ID="imgCaptcha" runat="server" />
        <asp:ImageButton ID="imgCaptcha1" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Refresh" OnClick="imgCaptcha1_Click" CausesValidation="false" /></p>
    <fieldset id="fsTrans" runat="server" visible="false">
        <legend><asp:Label ID="lblDFM" runat="server" Text="Document from the Ministry" /></legend>
        <asp:LinkButton ID="lnkTrans" runat="server" OnClick="lnkTrans_Click" CausesValidation="false" />
    </fieldset>
    <h3><asp:Label ID="lblCmts" runat="server" Text="Comments" /></h3>
    <table>
        <tr id="trgrid" runat="server"><td runat="server">
            <asp:GridView ID="gvComments" runat="server" AutoGenerateColumns="false" EmptyDataText="No comments">
                <Columns>
                    <asp:BoundField DataField="Audit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
                    <asp:BoundField DataField="Comments" HeaderText="Comment" HtmlEncode="false" />
                </Columns>
            </asp:GridView></td></tr>
        <tr id="trgv" runat="server"><td runat="server"></td></tr>
        <tr id="tralc" runat="server"><td runat="server"><asp:Label ID="lblComments" runat="server" Text="Your comments" /></td>
            <td runat="server"><asp:TextBox ID="txtComments" runat="server" TextMode="MultiLine" />
                <asp:RequiredFieldValidator ID="rfvComments" runat="server" ControlToValidate="txtComments" ErrorMessage="Please enter comments" CssClass="red" Display="Dynamic" /></td></tr>
        <tr id="trgalc" runat="server"><td runat="server" colspan="2"></td></tr>
    </table>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
       <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
    </ContentTemplate>
  </asp:UpdatePanel>
</asp:Content>
