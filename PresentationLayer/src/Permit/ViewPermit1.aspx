<%@ Page Title="View application" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="ViewPermit1.aspx.cs" Inherits="PresentationLayer.Permit.ViewPermit1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lblVAP" runat="server" Text="View application" /> <asp:Label ID="lblapp" runat="server" /></h2>
            <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" />
               <asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
               <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
            <p><asp:Label ID="lblfee" runat="server" /><asp:Label ID="lblinv" runat="server" /><asp:Label ID="lblrec" runat="server" /><asp:Label ID="lblper" runat="server" />
               <asp:LinkButton ID="lnkAddSch" runat="server" OnClick="lnkAddSch_Click" CausesValidation="false">Travel schedule</asp:LinkButton>
               <asp:LinkButton ID="lnkModify" runat="server" OnClick="lnkModify_Click" CausesValidation="false" OnClientClick="return confirm('Ask to modify the issued permit?');">Modify issued permit</asp:LinkButton></p>

            <h3><asp:Label ID="lblVC" runat="server" Text="Vehicle and cargo details" /></h3>
            <table>
                <tr><td><asp:Label ID="lblCargo" runat="server" Text="Type of vehicle" /><asp:Label ID="lblCtype" runat="server" Visible="false" /></td>
                    <td><asp:TextBox ID="lblVN" runat="server" ReadOnly="true" /></td></tr>
                <tr id="tr2" runat="server"><td runat="server"><asp:Label ID="Label1" runat="server" Text="Own or hired vehicle" /></td>
                    <td runat="server"><asp:TextBox ID="lblVeh" runat="server" ReadOnly="true" /></td></tr>
            </table>

            <h3><asp:Label ID="Label3" runat="server" Text="Applicant details" /></h3>
            <table>
                <tr><td><asp:Label ID="Label4" runat="server" Text="Name of applicant" /></td><td><asp:TextBox ID="txtOApp" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHApp" runat="server" Text="Name of hauler" Visible="false" /></td><td><asp:TextBox ID="txtHApp" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="Label6" runat="server" Text="Street" /></td><td><asp:TextBox ID="txtOSt" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHSt" runat="server" Text="Street" Visible="false" /></td><td><asp:TextBox ID="txtHSt" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="Label8" runat="server" Text="City" /></td><td><asp:TextBox ID="txtOCity" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHCity" runat="server" Text="City" Visible="false" /></td><td><asp:TextBox ID="txtHCity" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="Label10" runat="server" Text="P.O. Box" /></td><td><asp:TextBox ID="txtOZip" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHZip" runat="server" Text="P.O. Box" Visible="false" /></td><td><asp:TextBox ID="txtHZip" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="Label12" runat="server" Text="Country" /></td><td><asp:TextBox ID="txtOCou" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHCou" runat="server" Text="Country" Visible="false" /></td><td><asp:TextBox ID="txtHCou" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="Label14" runat="server" Text="Telephone" /></td><td><asp:TextBox ID="txtOTel" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHTel" runat="server" Text="Telephone" Visible="false" /></td><td><asp:TextBox ID="txtHTel" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="Label16" runat="server" Text="Fax" /></td><td><asp:TextBox ID="txtOFax" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHFax" runat="server" Text="Fax" Visible="false" /></td><td><asp:TextBox ID="txtHFax" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="Label18" runat="server" Text="E-mail" /></td><td><asp:TextBox ID="txtOEmail" runat="server" ReadOnly="true" /></td>
                    <td><asp:Label ID="lblHEmail" runat="server" Text="E-mail" Visible="false" /></td><td><asp:TextBox ID="txtHEmail" runat="server" ReadOnly="true" Visible="false" /></td></tr>
            </table>

            <h3><asp:Label ID="Label20" runat="server" Text="Journey" /></h3>
            <table>
                <tr><td>Applied on</td><td><asp:TextBox ID="lblADate" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Journey date</td><td><asp:TextBox ID="lblJDate" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="Label23" runat="server" Text="Permit valid until" /></td><td><asp:TextBox ID="txtTo1" runat="server" ReadOnly="true" /></td></tr>
            </table>

            <h3><asp:Label ID="Label24" runat="server" Text="Dimensions" /></h3>
            <table>
                <tr><td></td><td><asp:Label ID="Label26" runat="server" Text="Unladen" /></td><td><asp:Label ID="Label27" runat="server" Text="Load" /></td><td><asp:Label ID="Label25" runat="server" Text="Laden" /></td></tr>
                <tr><td>Length (m)</td><td><asp:TextBox ID="txtLength2" runat="server" ReadOnly="true" /></td>
                    <td><asp:TextBox ID="txtLength1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="lblLength" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Height (m)</td><td><asp:TextBox ID="txtHeight2" runat="server" ReadOnly="true" /></td>
                    <td><asp:TextBox ID="txtHeight1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="lblHeight" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Width (m)</td><td><asp:TextBox ID="txtWidth2" runat="server" ReadOnly="true" /></td>
                    <td><asp:TextBox ID="txtWidth1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="lblWidth" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Mass (kg)</td><td><asp:TextBox ID="txtMass2" runat="server" ReadOnly="true" /></td>
                    <td><asp:TextBox ID="txtMass1" runat="server" ReadOnly="true" /></td><td><asp:TextBox ID="txtMass" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Overhang rear (m)</td><td colspan="3"><asp:TextBox ID="txtHang" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Overhang front (m)</td><td colspan="3"><asp:TextBox ID="txtHand" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Overhang right (m)</td><td colspan="3"><asp:TextBox ID="txtORight" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Overhang left (m)</td><td colspan="3"><asp:TextBox ID="txtOLeft" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Drawbar (m)</td><td colspan="3"><asp:TextBox ID="txtFront" runat="server" ReadOnly="true" /></td></tr>
            </table>

            <h3><asp:Label ID="Label32" runat="server" Text="Vehicle configuration" /></h3>
            <p><asp:Label ID="lblACF" runat="server" Text="Axle configuration" /> <asp:TextBox ID="lblAC" runat="server" ReadOnly="true" /></p>
            <h4><asp:Label ID="Label29" runat="server" Text="Vehicle registration details" /></h4>
            <div><asp:PlaceHolder ID="phAxel" runat="server" /></div>
            <h4><asp:Label ID="Label28" runat="server" Text="Axle information" /></h4>
            <table>
                <tr><th>Axles</th><th>Axle spacing (m)</th>
                    <th>Allowed axle load (kg)</th><th>Actual axle load (kg)</th></tr>
                <asp:PlaceHolder ID="phPermit1" runat="server" />
            </table>
            <p>Total weight (kg) <asp:TextBox ID="lblWT" runat="server" ReadOnly="true" /></p>

            <h3><asp:Label ID="Label33" runat="server" Text="Load information" /></h3>
            <table>
                <tr><td>Load type</td><td><asp:TextBox ID="lblDCargo" runat="server" ReadOnly="true" /></td></tr>
                <tr><td>Load category</td><td><asp:TextBox ID="lblLoad" runat="server" ReadOnly="true" /></td></tr>
                <tr><td id="tdin" runat="server" visible="false"><asp:Label ID="Label7" runat="server" Text="Document" /></td>
                    <td id="tddin" runat="server" visible="false"><asp:LinkButton ID="lnkEIND" runat="server" OnClick="lnkEIND_Click" CausesValidation="false" /></td></tr>
                <tr><td><asp:Label ID="lblTCN" runat="server" Text="Cargo name" /></td><td><asp:TextBox ID="lblCName" runat="server" ReadOnly="true" /></td></tr>
                <tr><td><asp:Label ID="lblCReg" runat="server" Text="Registration No. of the towed vehicle" Visible="false" /></td><td><asp:TextBox ID="txtCReg" runat="server" ReadOnly="true" Visible="false" /></td></tr>
                <tr><td><asp:Label ID="lblCD" runat="server" Text="Cargo details" /></td><td><asp:TextBox ID="lblCDetails" runat="server" ReadOnly="true" TextMode="MultiLine" /></td></tr>
                <tr><td><asp:Label ID="lblTP" runat="server" Text="Driver's mobile number" /></td>
                    <td><asp:TextBox ID="txtCD" runat="server" Text="+" ReadOnly="true" Width="20" /><asp:TextBox ID="txtTP" runat="server" ReadOnly="true" /></td></tr>
            </table>
            <asp:PlaceHolder ID="phPermit" runat="server" />
            <table>
                <tr id="trnop" runat="server" visible="false"><td runat="server"><asp:Label ID="lblNumP" runat="server" Text="Number of police" /></td><td runat="server"><asp:TextBox ID="lblNOP" runat="server" ReadOnly="true" /></td></tr>
                <tr id="trgnop" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                <tr id="trnov" runat="server" visible="false"><td runat="server"><asp:Label ID="lblNumV" runat="server" Text="Number of police vehicles" /></td><td runat="server"><asp:TextBox ID="lblNOV" runat="server" ReadOnly="true" /></td></tr>
                <tr id="trgnov" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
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
                    <tr id="trHire" runat="server" visible="false"><td runat="server"><asp:Label ID="lblEHire" runat="server" Text="Hire agreement" /></td>
                        <td runat="server"><asp:LinkButton ID="lnkHire" runat="server" OnClick="lnkHire_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgHire" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                    <tr id="trDraw" runat="server" visible="false"><td runat="server">Cargo image / drawings</td>
                        <td runat="server"><asp:LinkButton ID="lnkImages" runat="server" OnClick="lnkImages_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgDraw" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                    <tr id="trWeight" runat="server" visible="false"><td runat="server">Weight ticket</td>
                        <td runat="server"><asp:LinkButton ID="lnkTan" runat="server" OnClick="lnkTan_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgWeight" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                    <tr id="trPolice" runat="server" visible="false"><td runat="server">Letter from the traffic police</td>
                        <td runat="server"><asp:LinkButton ID="lnkPolice" runat="server" OnClick="lnkPolice_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgPolice" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                    <tr id="trTanesco" runat="server" visible="false"><td runat="server">Letter from TANESCO</td>
                        <td runat="server"><asp:LinkButton ID="lnkTanesco" runat="server" OnClick="lnkTanesco_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgTanesco" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                    <tr id="trRoute" runat="server" visible="false"><td runat="server">Route survey report</td>
                        <td runat="server"><asp:LinkButton ID="lnkRoute" runat="server" OnClick="lnkRoute_Click" CausesValidation="false" /></td></tr>
                    <tr id="trERoute" runat="server" visible="false"><td runat="server"></td><td runat="server"><asp:FileUpload ID="fuRoute" runat="server" /></td></tr>
                    <tr id="trgRoute" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                    <tr id="trAdvg" runat="server" visible="false"><td runat="server">Advertisement</td>
                        <td runat="server"><asp:LinkButton ID="lnkAdvg" runat="server" OnClick="lnkAdvg_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgAdvg" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                    <tr id="trMass" runat="server" visible="false"><td runat="server">Mass document</td>
                        <td runat="server"><asp:LinkButton ID="lnkEMass" runat="server" OnClick="lnkEMass_Click" CausesValidation="false" /></td></tr>
                    <tr id="trgMass" runat="server" visible="false"><td runat="server" colspan="2"></td></tr>
                </table>
            </fieldset>

            <fieldset id="fsTrans" runat="server" visible="false">
                <legend><asp:Label ID="lblDFM" runat="server" Text="Document from the Ministry" /></legend>
                <asp:LinkButton ID="lnkTrans" runat="server" OnClick="lnkTrans_Click" CausesValidation="false" />
            </fieldset>

            <fieldset id="fsFee" runat="server" visible="false">
                <legend><asp:Label ID="lblPS" runat="server" Text="Permit fee and surcharge" /></legend>
                <asp:GridView ID="gvSurcharge" runat="server" AutoGenerateColumns="false" OnRowDataBound="schRowDataBound">
                    <Columns>
                        <asp:BoundField DataField="Axel_No" HeaderText="Axle" />
                        <asp:BoundField DataField="Axel_Actual_Weight" HeaderText="Actual weight (kg)" />
                        <asp:BoundField DataField="Axel_Allowed_Weight" HeaderText="Allowed weight (kg)" />
                        <asp:BoundField DataField="Overload_Weight" HeaderText="Overload (kg)" />
                        <asp:BoundField DataField="Fees" HeaderText="Fee (USD)" />
                        <asp:BoundField DataField="Axel_Surcharge_Amount" HeaderText="Axle surcharge (USD)" />
                    </Columns>
                </asp:GridView>
                <asp:GridView ID="gvGVM" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvmRowDataBound">
                    <Columns>
                        <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
                        <asp:BoundField DataField="GVM_Actual_Weight" HeaderText="Actual GVM (kg)" />
                        <asp:BoundField DataField="GVM_Allowed_Weight" HeaderText="Allowed GVM (kg)" />
                        <asp:BoundField DataField="Overload_GVM_Weight" HeaderText="Overload (kg)" />
                        <asp:BoundField DataField="Overload_GVM_Fee" HeaderText="Fee (USD)" />
                        <asp:BoundField DataField="Overload_GVM_Fee" HeaderText="GVM surcharge (USD)" />
                    </Columns>
                </asp:GridView>
                <table>
                    <tr><th><asp:Label ID="lblPermit_Fee" runat="server" Text="Permit fee" /></th><th><asp:Label ID="lblPermit_Fee1" runat="server" Text="Permit fee" /></th>
                        <th><asp:Label ID="lblSurcharge_Fee" runat="server" Text="Surcharge fee" /></th></tr>
                    <tr><td><asp:Label ID="lblPermit_Fee2" runat="server" Text="Permit fee (USD)" /></td><td><asp:Label ID="lblPFee" runat="server" /></td></tr>
                    <tr><td><asp:Label ID="lblSurcharge_Fee1" runat="server" Text="Surcharge fee (USD)" /></td><td><asp:Label ID="lblSF" runat="server" /></td></tr>
                    <tr><td><asp:Label ID="lblTotal_Permit_Fee" runat="server" Text="Total permit fee" /></td><td><asp:Label ID="lblTF" runat="server" /></td></tr>
                </table>
            </fieldset>

            <h3><asp:Label ID="lblCmts" runat="server" Text="Comments" /></h3>
            <table>
                <tr id="trgrid" runat="server"><td runat="server">
                    <asp:GridView ID="gvComments" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5" EmptyDataText="No comments"
                        OnPageIndexChanging="gvComments_PageIndexChanging" OnRowDataBound="gvComments_RowDatabound">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate>
                                    <asp:Label ID="lblCBy" runat="server" Text="Comment by" />: Ministry<br />
                                    <asp:Label ID="lblCDate" runat="server" Text="Date" />: <%# Eval("Audit_Date", "{0:dd/MM/yyyy HH:mm}") %><br />
                                    <asp:Label ID="lblCMT" runat="server" Text="Comment" />: <%# Eval("Comments") %>
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView></td></tr>
                <tr id="trgv" runat="server"><td runat="server"></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
