<%@ Page Title="Dimensions categories" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupCategory.aspx.cs" Inherits="PresentationLayer.Admin.SetupCategory" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Dimensions categories</h2>
            <table>
                <tr><td>Width from (m)</td><td>
                    <asp:TextBox ID="txtWFrom" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvWFrom" runat="server" ControlToValidate="txtWFrom" ErrorMessage="Enter the width from" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revWFrom" runat="server" ControlToValidate="txtWFrom" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Width to (m)</td><td>
                    <asp:TextBox ID="txtWTo" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvWTo" runat="server" ControlToValidate="txtWTo" ErrorMessage="Enter the width to" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revWTo" runat="server" ControlToValidate="txtWTo" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Length from (m)</td><td>
                    <asp:TextBox ID="txtLFrom" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtLFrom" ErrorMessage="Enter the length from" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtLFrom" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Length to (m)</td><td>
                    <asp:TextBox ID="txtLTo" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtLTo" ErrorMessage="Enter the length to" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtLTo" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Permit required</td><td>
                    <asp:RadioButtonList ID="rblPR" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvPR" runat="server" ControlToValidate="rblPR" ErrorMessage="Choose whether a permit is required" Display="Dynamic" /></td></tr>
                <tr><td>Letter to the traffic police</td><td>
                    <asp:RadioButtonList ID="rblPolice" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvPolice" runat="server" ControlToValidate="rblPolice" ErrorMessage="Choose whether a police letter is required" Display="Dynamic" /></td></tr>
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
                <tr><td>Advertisement</td><td>
                    <asp:RadioButtonList ID="rblAdvg" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvAdvg" runat="server" ControlToValidate="rblAdvg" ErrorMessage="Choose whether an advertisement is required" Display="Dynamic" /></td></tr>
                <tr><td>Route survey report</td><td>
                    <asp:RadioButtonList ID="rblRoute" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="yes">Yes</asp:ListItem>
                        <asp:ListItem Value="no">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvRoute" runat="server" ControlToValidate="rblRoute" ErrorMessage="Choose whether a route survey is required" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Select">
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" CausesValidation="false" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Dim_Cat_Sno" HeaderText="Code" />
                    <asp:BoundField DataField="Width_From" HeaderText="Width from" />
                    <asp:BoundField DataField="Width_To" HeaderText="Width to" />
                    <asp:BoundField DataField="Length_From" HeaderText="Length from" />
                    <asp:BoundField DataField="Length_To" HeaderText="Length to" />
                    <asp:BoundField DataField="Permit_Required" HeaderText="Permit" />
                    <asp:BoundField DataField="Escort_Veh_Required" HeaderText="Escort" />
                    <asp:BoundField DataField="No_Of_Escor_Veh" HeaderText="Escort vehicles" />
                    <asp:BoundField DataField="Letter_Trafic_Police" HeaderText="Police letter" />
                    <asp:BoundField DataField="Survey_Route_Report" HeaderText="Route survey" />
                    <asp:BoundField DataField="Advertisement" HeaderText="Advertisement" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
