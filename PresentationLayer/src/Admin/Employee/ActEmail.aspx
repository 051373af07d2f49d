<%@ Page Title="Transporter activation" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="ActEmail.aspx.cs" Inherits="PresentationLayer.Admin.Employee.ActEmail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Transporter activation</h2>
            <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No transporter waits for activation"
                OnRowDataBound="InbRowDataBound" OnPageIndexChanging="gvPermit_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Activate">
                        <ItemTemplate>
                            <asp:Label ID="lblID" runat="server" Text='<%# Eval("Transporter_ID") %>' Visible="false" />
                            <asp:LinkButton ID="lnkView" runat="server" Text="Activate" CausesValidation="false" OnClick="lnkView_Click" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Transporter_Name" HeaderText="Company" />
                    <asp:BoundField DataField="Contact_Person" HeaderText="Contact person" />
                    <asp:BoundField DataField="Email_ID" HeaderText="E-mail" />
                    <asp:BoundField DataField="Mobile_Number" HeaderText="Mobile" />
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                    <asp:BoundField DataField="Posted_Date" HeaderText="Registered" DataFormatString="{0:dd/MM/yyyy}" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
