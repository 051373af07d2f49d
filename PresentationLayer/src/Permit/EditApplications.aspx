<%@ Page Title="Update applications" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="EditApplications.aspx.cs" Inherits="PresentationLayer.Permit.EditApplications" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <p><asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
               <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
            <h2><asp:Label ID="lblUA" runat="server" Text="Update applications" /></h2>
            <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No applications to update"
                OnRowDataBound="InbRowDataBound" OnPageIndexChanging="gvPermit_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Application No.">
                        <ItemTemplate>
                            <asp:Label ID="lblID" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                            <asp:Label ID="lblApp" runat="server" Text='<%# Eval("Permit_Application_No") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Transporter_Name" HeaderText="Applicant" />
                    <asp:BoundField DataField="Cargo" HeaderText="Cargo" />
                    <asp:BoundField DataField="Route_From" HeaderText="From" />
                    <asp:BoundField DataField="Route_To" HeaderText="To" />
                    <asp:BoundField DataField="Posted_Date" HeaderText="Application date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:TemplateField HeaderText="Status">
                        <ItemTemplate>
                            <asp:Label ID="lblStatus" runat="server" Text='<%# Eval("Status") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkView" runat="server" Text="Update" OnClick="lnkView_Click" CausesValidation="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
