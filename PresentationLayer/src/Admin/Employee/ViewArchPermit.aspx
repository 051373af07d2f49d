<%@ Page Title="View archive application" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="ViewArchPermit.aspx.cs" Inherits="PresentationLayer.Admin.Employee.ViewArchPermit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Application <asp:Label ID="lblapp" runat="server" /></h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /></p>
            <p><asp:Label ID="lblfee" runat="server" /><asp:Label ID="lblinv" runat="server" /><asp:Label ID="lblrec" runat="server" /><asp:Label ID="lblper" runat="server" /><asp:Label ID="lbltpd" runat="server" />
                <asp:LinkButton ID="lnkAddSch" runat="server" OnClick="lnkAddSch_Click" CausesValidation="false">Travel schedule</asp:LinkButton>
                <%-- the code's own handler for a transporter's request to modify an issued permit (it reads the transporter's session) --%>
                <asp:LinkButton ID="lnkModify" runat="server" OnClick="lnkModify_Click" CausesValidation="false" Visible="false">Modify permit</asp:LinkButton></p>
            <h3><asp:Label ID="lblCargo" runat="server" Text="Vehicle" /></h3>
            <table>
                <tr><td>Vehicle type</td><td><asp:Label ID="lblCtype" runat="server" Visible="false" /> <asp:TextBox ID="lblVN" runat="server" ReadOnly="true" /></td></tr>
                <tr id="tr2" runat="server"><td><asp:Label ID="lblLease" runat="server" Text="Own / hire" /></td><td><asp:TextBox ID="lblVeh" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <table>
                <tr><td><asp:Label ID="Label3" runat="server" Text="Details" /></td><td>Owner</td><td>Hauler</td></tr>
                <tr><td><asp:Label ID="lblNApp" runat="server" Text="Name" /></td><td><asp:TextBox ID="txtOApp" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHApp" runat="server" Text="Name" /> <asp:TextBox ID="txtHApp" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblSt" runat="server" Text="Street" /></td><td><asp:TextBox ID="txtOSt" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHSt" runat="server" Text="Street" /> <asp:TextBox ID="txtHSt" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblCity" runat="server" Text="City" /></td><td><asp:TextBox ID="txtOCity" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHCity" runat="server" Text="City" /> <asp:TextBox ID="txtHCity" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblZip" runat="server" Text="P.O. Box / zip" /></td><td><asp:TextBox ID="txtOZip" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHZip" runat="server" Text="P.O. Box / zip" /> <asp:TextBox ID="txtHZip" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblCou" runat="server" Text="Country" /></td><td><asp:TextBox ID="txtOCou" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHCou" runat="server" Text="Country" /> <asp:TextBox ID="txtHCou" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblTel" runat="server" Text="Telephone" /></td><td><asp:TextBox ID="txtOTel" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHTel" runat="server" Text="Telephone" /> <asp:TextBox ID="txtHTel" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblFax" runat="server" Text="Fax" /></td><td><asp:TextBox ID="txtOFax" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHFax" runat="server" Text="Fax" /> <asp:TextBox ID="txtHFax" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblEmail" runat="server" Text="E-mail" /></td><td><asp:TextBox ID="txtOEmail" runat="server" ReadOnly="true" /></td><td><asp:Label ID="lblHEmail" runat="server" Text="E-mail" /> <asp:TextBox ID="txtHEmail" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <table>
                <tr><td><asp:Label ID="Label20" runat="server" Text="Application date" /></td><td><asp:TextBox ID="lblADate" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Date of transport</td><td><asp:TextBox ID="lblJDate" runat="server" ReadOnly="true" /> <asp:Label ID="Label23" runat="server" Text="to" /> <asp:TextBox ID="txtTo1" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <table>
                <tr><td><asp:Label ID="Label24" runat="server" Text="Dimensions" /></td><td><asp:Label ID="Label26" runat="server" Text="Unladen" /></td><td><asp:Label ID="Label27" runat="server" Text="Load" /></td><td><asp:Label ID="Label25" runat="server" Text="Laden" /></td></tr>
                <tr><td>Length (m)</td><td><asp:TextBox ID="txtLength2" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="txtLength1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="lblLength" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Height (m)</td><td><asp:TextBox ID="txtHeight2" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="txtHeight1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="lblHeight" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Width (m)</td><td><asp:TextBox ID="txtWidth2" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="txtWidth1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="lblWidth" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Mass (kg)</td><td><asp:TextBox ID="txtMass2" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="txtMass1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="txtMass" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Rear overhang</td><td colspan="3"><asp:TextBox ID="txtHang" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Front overhang</td><td colspan="3"><asp:TextBox ID="txtHand" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Front projection</td><td colspan="3"><asp:TextBox ID="txtFront" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Right overhang</td><td colspan="3"><asp:TextBox ID="txtORight" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Left overhang</td><td colspan="3"><asp:TextBox ID="txtOLeft" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <table>
                <tr><td><asp:Label ID="Label32" runat="server" Text="Axle configuration" /> <asp:Label ID="lblACF" runat="server" /></td><td><asp:TextBox ID="lblAC" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <p><asp:Label ID="Label29" runat="server" Text="Vehicle registration" /></p>
            <asp:PlaceHolder ID="phAxel" runat="server" />
            <p><asp:Label ID="Label28" runat="server" Text="Axles" /></p>
            <table><asp:PlaceHolder ID="phPermit1" runat="server" /></table>
            <table>
                <tr><td>Total weight (kg)</td><td><asp:TextBox ID="lblWT" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="Label33" runat="server" Text="Cargo load" /></td><td><asp:TextBox ID="lblDCargo" runat="server" ReadOnly="true" /> <asp:TextBox ID="lblLoad" runat="server" ReadOnly="true" /></td></tr>
                <tr><td id="tdin" runat="server"><asp:Label ID="Label7" runat="server" Text="Indivisible load" /></td><td id="tddin" runat="server"><asp:LinkButton ID="lnkEIND" runat="server" OnClick="lnkEIND_Click" CausesValidation="false" /></td></tr>
                <tr><td><asp:Label ID="lblTCN" runat="server" Text="Cargo name" /></td><td><asp:TextBox ID="lblCName" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblCReg" runat="server" Text="Towed vehicle registration" /></td><td><asp:TextBox ID="txtCReg" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblCD" runat="server" Text="Cargo details" /></td><td><asp:TextBox ID="lblCDetails" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblTP" runat="server" Text="Truck / trailer" /></td><td><asp:TextBox ID="txtCD" runat="server" ReadOnly="true" /> <asp:TextBox ID="txtTP" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <asp:PlaceHolder ID="phPermit" runat="server" />
            <table>
                <tr id="trnop" runat="server"><td><asp:Label ID="lblNumP" runat="server" Text="Number of police" /></td><td><asp:TextBox ID="lblNOP" runat="server" ReadOnly="true" /></td></tr>
                <tr id="trgnop" runat="server"><td colspan="2"></td></tr>
                <tr id="trnov" runat="server"><td><asp:Label ID="lblNumV" runat="server" Text="Number of escort vehicles" /></td><td><asp:TextBox ID="lblNOV" runat="server" ReadOnly="true" /></td></tr>
                <tr id="trgnov" runat="server"><td colspan="2"></td></tr>
            </table>
            <h3><asp:Label ID="lblRoute" runat="server" Text="Route" /></h3>
            <table>
                <tr><td><asp:Label ID="lblF" runat="server" Text="From" /></td><td><asp:TextBox ID="lblFrom" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblT" runat="server" Text="To" /></td><td><asp:TextBox ID="lblTo" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblV" runat="server" Text="Via" /></td><td><asp:TextBox ID="lblVia" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <fieldset id="fsEscort" runat="server" visible="false">
                <legend><asp:Label ID="lblEV" runat="server" Text="Escort vehicles" /></legend>
                <asp:PlaceHolder ID="phEscort" runat="server" />
            </fieldset>
            <fieldset id="fsAttach" runat="server" visible="false">
                <legend>Attachments</legend>
                <table><asp:PlaceHolder ID="phHorse" runat="server" /></table>
                <table>
                    <tr id="trHire" runat="server" visible="false"><td><asp:Label ID="lblEHire" runat="server" Text="Hire agreement" /></td><td><asp:LinkButton ID="lnkHire" runat="server" OnClick="lnkHire_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgHire" runat="server" visible="false"><td colspan="2"></td></tr>
                    <tr id="trDraw" runat="server" visible="false"><td><asp:Label ID="lblCID" runat="server" Text="Cargo drawings" /></td><td><asp:LinkButton ID="lnkImages" runat="server" OnClick="lnkImages_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgDraw" runat="server" visible="false"><td colspan="2"></td></tr>
                    <tr id="trWeight" runat="server" visible="false"><td><asp:Label ID="lblWTT" runat="server" Text="Weight ticket" /></td><td><asp:LinkButton ID="lnkTan" runat="server" OnClick="lnkTan_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgWeight" runat="server" visible="false"><td colspan="2"></td></tr>
                    <tr id="trPolice" runat="server" visible="false"><td><asp:Label ID="lblCLP" runat="server" Text="Letter from the traffic police" /></td><td><asp:LinkButton ID="lnkPolice" runat="server" OnClick="lnkPolice_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgPolice" runat="server" visible="false"><td colspan="2"></td></tr>
                    <tr id="trTanesco" runat="server" visible="false"><td><asp:Label ID="lblCLT" runat="server" Text="TANESCO letter" /></td><td><asp:LinkButton ID="lnkTanesco" runat="server" OnClick="lnkTanesco_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgTanesco" runat="server" visible="false"><td colspan="2"></td></tr>
                    <tr id="trRoute" runat="server" visible="false"><td>Route survey report</td><td><asp:LinkButton ID="lnkRoute" runat="server" OnClick="lnkRoute_Click" CausesValidation="false" /></td></tr>
                    <tr id="trERoute" runat="server" visible="false"><td>New route survey report</td><td><asp:FileUpload ID="fuRoute" runat="server" /></td></tr>
                    <tr id="trgRoute" runat="server" visible="false"><td colspan="2"></td></tr>
                    <tr id="trAdvg" runat="server" visible="false"><td><asp:Label ID="lblAdvg" runat="server" Text="Advertisement" /></td><td><asp:LinkButton ID="lnkAdvg" runat="server" OnClick="lnkAdvg_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgAdvg" runat="server" visible="false"><td colspan="2"></td></tr>
                    <tr id="trMass" runat="server" visible="false"><td><asp:Label ID="lblMD" runat="server" Text="Mass declaration" /></td><td><asp:LinkButton ID="lnkEMass" runat="server" OnClick="lnkEMass_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgMass" runat="server" visible="false"><td colspan="2"></td></tr>
                </table>
            </fieldset>
            <fieldset id="fsTrans" runat="server" visible="false">
                <legend><asp:Label ID="lblDFM" runat="server" Text="Letter from the ministry" /></legend>
                <asp:LinkButton ID="lnkTrans" runat="server" OnClick="lnkTrans_Click" CausesValidation="false" />
            </fieldset>
            <fieldset id="fsFee" runat="server">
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
            <table>
                <tr id="trgrid" runat="server"><td>
                    <asp:GridView ID="gvComments" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No comments"
                        OnPageIndexChanging="gvComments_PageIndexChanging">
                        <Columns>
                            <asp:BoundField DataField="FullName" HeaderText="By" />
                            <asp:BoundField DataField="Designation" HeaderText="Designation" />
                            <asp:BoundField DataField="Comments" HeaderText="Comments" />
                            <asp:BoundField DataField="Status" HeaderText="Status" />
                            <asp:BoundField DataField="Audit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
                        </Columns>
                    </asp:GridView></td></tr>
                <tr id="trgv" runat="server"><td></td></tr>
            </table>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="lnkAddSch" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>
