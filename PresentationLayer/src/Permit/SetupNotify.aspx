<%@ Page Title="Notice" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupNotify.aspx.cs" Inherits="PresentationLayer.Permit.SetupNotify" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lblInbox" runat="server" Text="Notice" /></h2>
            <p><asp:Label ID="Label1" runat="server" Text="Notices in force" /></p>
            <fieldset id="fs1" runat="server" visible="false">
                <table id="tble1" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle1" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc1" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc1" runat="server" OnClick="lnkEDoc1_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs2" runat="server" visible="false">
                <table id="tble2" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle2" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc2" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc2" runat="server" OnClick="lnkEDoc2_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs3" runat="server" visible="false">
                <table id="tble3" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle3" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc3" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc3" runat="server" OnClick="lnkEDoc3_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs4" runat="server" visible="false">
                <table id="tble4" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitile4" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc4" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc4" runat="server" OnClick="lnkEDoc4_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs5" runat="server" visible="false">
                <table id="tble5" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle5" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc5" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc5" runat="server" OnClick="lnkEDoc5_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs6" runat="server" visible="false">
                <table id="tble6" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle6" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc6" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc6" runat="server" OnClick="lnkEDoc6_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs7" runat="server" visible="false">
                <table id="tble7" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle7" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc7" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc7" runat="server" OnClick="lnkEDoc7_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs8" runat="server" visible="false">
                <table id="tble8" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle8" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc8" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc8" runat="server" OnClick="lnkEDoc8_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs9" runat="server" visible="false">
                <table id="tble9" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle9" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc9" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc9" runat="server" OnClick="lnkEDoc9_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <fieldset id="fs10" runat="server" visible="false">
                <table id="tble10" runat="server" visible="false">
                    <tr><td><b><asp:Label ID="txtTitle10" runat="server" /></b></td></tr>
                    <tr><td><asp:Label ID="txtDesc10" runat="server" /></td></tr>
                    <tr><td><asp:LinkButton ID="lnkEDoc10" runat="server" OnClick="lnkEDoc10_Click" CausesValidation="false" /></td></tr>
                </table>
            </fieldset>
            <p><asp:Label ID="Label2" runat="server" Text="Your applications" /></p>
            <fieldset id="fsR" runat="server">
                <legend>Returned to you</legend>
                <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:TemplateField HeaderText="Application No.">
                            <ItemTemplate>
                                <asp:Label ID="lblID" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                                <asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView_Click" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="Route_From" HeaderText="From" />
                        <asp:BoundField DataField="Route_To" HeaderText="To" />
                        <asp:BoundField DataField="Status" HeaderText="Status" />
                        <asp:BoundField DataField="Audit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    </Columns>
                </asp:GridView>
            </fieldset>
            <fieldset id="fsA" runat="server">
                <legend>Approved for payment</legend>
                <asp:GridView ID="gvPermit1" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:TemplateField HeaderText="Application No.">
                            <ItemTemplate>
                                <asp:Label ID="lblID1" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                                <asp:LinkButton ID="lnkView1" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView1_Click" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="Route_From" HeaderText="From" />
                        <asp:BoundField DataField="Route_To" HeaderText="To" />
                        <asp:BoundField DataField="Status" HeaderText="Status" />
                        <asp:BoundField DataField="Audit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    </Columns>
                </asp:GridView>
            </fieldset>
            <fieldset id="fsI" runat="server">
                <legend>Permit issued</legend>
                <asp:GridView ID="gvPermit2" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:TemplateField HeaderText="Application No.">
                            <ItemTemplate>
                                <asp:Label ID="lblID2" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                                <asp:LinkButton ID="lnkView2" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView2_Click" CausesValidation="false" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="Route_From" HeaderText="From" />
                        <asp:BoundField DataField="Route_To" HeaderText="To" />
                        <asp:BoundField DataField="Status" HeaderText="Status" />
                        <asp:BoundField DataField="Audit_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    </Columns>
                </asp:GridView>
            </fieldset>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
