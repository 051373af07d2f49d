<%@ Page Title="Add a dimensions category" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="AddCategories.aspx.cs" Inherits="PresentationLayer.Admin.AddCategories" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Add a dimensions category</h2>
            <table>
                <tr><td>Width from (m)</td><td>
                    <asp:TextBox ID="txtWFrom" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvWFrom" runat="server" ControlToValidate="txtWFrom" ErrorMessage="Enter the width from" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revWFrom" runat="server" ControlToValidate="txtWFrom" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Width to (m)</td><td>
                    <asp:TextBox ID="txtWTo" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvWTo" runat="server" ControlToValidate="txtWTo" ErrorMessage="Enter the width to" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revWTo" runat="server" ControlToValidate="txtWTo" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Permit required</td><td>
                    <asp:RadioButtonList ID="rblPR" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvPR" runat="server" ControlToValidate="rblPR" ErrorMessage="Choose whether a permit is required" Display="Dynamic" /></td></tr>
                <tr><td>Escort vehicle required</td><td>
                    <asp:RadioButtonList ID="rblEVR" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblEVR_SelectedIndexChanged">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvEVR" runat="server" ControlToValidate="rblEVR" ErrorMessage="Choose whether escort vehicles are required" Display="Dynamic" /></td></tr>
                <tr><td>Number of escort vehicles</td><td>
                    <asp:TextBox ID="txtNVR" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvNVR" runat="server" ControlToValidate="txtNVR" Enabled="false" ErrorMessage="Enter the number of escort vehicles" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revNVR" runat="server" ControlToValidate="txtNVR" ValidationExpression="^\d{1,2}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
                <tr><td>Weight ticket</td><td>
                    <asp:RadioButtonList ID="rblWeight" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvWeight" runat="server" ControlToValidate="rblWeight" ErrorMessage="Choose whether a weight ticket is required" Display="Dynamic" /></td></tr>
                <tr><td>Letter to the traffic police</td><td>
                    <asp:RadioButtonList ID="rblPolice" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvPolice" runat="server" ControlToValidate="rblPolice" ErrorMessage="Choose whether a police letter is required" Display="Dynamic" /></td></tr>
                <tr><td>Route survey report</td><td>
                    <asp:RadioButtonList ID="rblRoute" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvRoute" runat="server" ControlToValidate="rblRoute" ErrorMessage="Choose whether a route survey is required" Display="Dynamic" /></td></tr>
                <tr><td>Advertisement</td><td>
                    <asp:RadioButtonList ID="rblAdvg" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvAdvg" runat="server" ControlToValidate="rblAdvg" ErrorMessage="Choose whether an advertisement is required" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
