<%@ Page Title="Overload fees for axles" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="AxelOverload.aspx.cs" Inherits="PresentationLayer.Admin.AxelOverload" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Overload fees for axles</h2>
            <asp:GridView ID="gvAxel" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvAxel_PageIndexChanging" OnRowDataBound="axelRowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Over_Charg_Sno") %>' OnClick="lnkView_Click" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Over_Weight_From" HeaderText="Overload from (kg)" />
                    <asp:BoundField DataField="Over_Weight_To" HeaderText="Overload to (kg)" />
                    <asp:BoundField DataField="Currency_Code" HeaderText="Currency" />
                    <asp:BoundField DataField="Charge_Amount" HeaderText="Charge" />
                    <asp:BoundField DataField="Effective_Date" HeaderText="Effective" DataFormatString="{0:dd/MM/yyyy}" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
