<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/SyveTec/KWIC/MasterPage.master" AutoEventWireup="true" CodeBehind="Dashboard.aspx.cs" Inherits="SyveTec.Dashboard" %>

<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Dashboard</h1>
    <p>
        <asp:Label ID="lblAdminName" runat="server" Text="Admin name" AssociatedControlID="txtBoxAdminName" />
        <asp:TextBox ID="txtBoxAdminName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtBoxAdminName"
            ValidationGroup="Login" Display="Dynamic" ErrorMessage="Enter the admin name." />
        <asp:RegularExpressionValidator ID="revAN" runat="server" ControlToValidate="txtBoxAdminName" ValidationExpression=".{1,50}"
            ValidationGroup="Login" Display="Dynamic" ErrorMessage="The admin name has at most 50 characters." />
    </p>
    <p>
        <asp:Label ID="lblAdminPass" runat="server" Text="Password" AssociatedControlID="txtBoxAdminPass" />
        <asp:TextBox ID="txtBoxAdminPass" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtBoxAdminPass"
            ValidationGroup="Login" Display="Dynamic" ErrorMessage="Enter the password." />
        <asp:RegularExpressionValidator ID="revAP" runat="server" ControlToValidate="txtBoxAdminPass" ValidationExpression=".{1,50}"
            ValidationGroup="Login" Display="Dynamic" ErrorMessage="The password has at most 50 characters." />
    </p>
    <asp:Button ID="btnLogin" runat="server" Text="Log in" ValidationGroup="Login" OnClick="btnLogin_Click" />
    <asp:Label ID="lblUserNotExistsError" runat="server" EnableViewState="false" ForeColor="Red" Visible="false"
        Text="No admin has that name and password." />
    <asp:Panel ID="DataEntryPanel" runat="server" Visible="false">
        <h2><asp:Label ID="Label1" runat="server" Text="Add a URL" /></h2>
        <asp:Label ID="lblWarningMaxLen" runat="server"
            Text="Identifiers hold letters, digits and hyphens, at most 50 characters each; fill them in order." />
        <table>
            <tr>
                <td></td>
                <td><asp:Label ID="lblkwIdentifier1" runat="server" Text="Identifier 1" /></td>
                <td></td>
                <td><asp:Label ID="lblkwIdentifier2" runat="server" Text="Identifier 2" /></td>
                <td></td>
                <td><asp:Label ID="lblkwIdentifier3" runat="server" Text="Identifier 3" /></td>
                <td>Domain</td>
            </tr>
            <tr>
                <td><asp:Label ID="lblHTTP" runat="server" Text="http://" /></td>
                <td><asp:TextBox ID="txtBoxIdentifier1" runat="server" /></td>
                <td><asp:Label ID="lblDOT1" runat="server" Text="." /></td>
                <td><asp:TextBox ID="txtBoxIdentifier2" runat="server" /></td>
                <td><asp:Label ID="lblDOT2" runat="server" Text="." /></td>
                <td><asp:TextBox ID="txtBoxIdentifier3" runat="server" /></td>
                <td>
                    <asp:DropDownList ID="DomainDropDownList" runat="server">
                        <asp:ListItem Value=".com" />
                        <asp:ListItem Value=".org" />
                        <asp:ListItem Value=".net" />
                        <asp:ListItem Value=".edu" />
                        <asp:ListItem Value=".gov" />
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <asp:RequiredFieldValidator ID="rvfI1" runat="server" ControlToValidate="txtBoxIdentifier1"
            ValidationGroup="AddURL" Display="Dynamic" ErrorMessage="Enter identifier 1." />
        <asp:RegularExpressionValidator ID="revI1" runat="server" ControlToValidate="txtBoxIdentifier1" ValidationExpression="[A-Za-z0-9-]{1,50}"
            ValidationGroup="AddURL" Display="Dynamic" ErrorMessage="Identifier 1 holds letters, digits and hyphens, at most 50." />
        <asp:RegularExpressionValidator ID="revI2" runat="server" ControlToValidate="txtBoxIdentifier2" ValidationExpression="[A-Za-z0-9-]{1,50}"
            ValidationGroup="AddURL" Display="Dynamic" ErrorMessage="Identifier 2 holds letters, digits and hyphens, at most 50." />
        <asp:RegularExpressionValidator ID="revI3" runat="server" ControlToValidate="txtBoxIdentifier3" ValidationExpression="[A-Za-z0-9-]{1,50}"
            ValidationGroup="AddURL" Display="Dynamic" ErrorMessage="Identifier 3 holds letters, digits and hyphens, at most 50." />
        <p><asp:Button ID="btnAddURL" runat="server" Text="Add URL" ValidationGroup="AddURL" OnClick="onaddURLbtn_Click" /></p>
        <asp:Label ID="lblBadUrlOrder" runat="server" EnableViewState="false" ForeColor="Red" Visible="false"
            Text="Fill in the identifiers in order: identifier 2 needs identifier 1, and identifier 3 needs identifier 2." />
        <asp:Label ID="lblNoIdentifierError" runat="server" EnableViewState="false" ForeColor="Red" Visible="false" Text="Enter at least identifier 1." />
        <p><asp:Label ID="lblSentence" runat="server" EnableViewState="false" /></p>
        <asp:Label ID="lblDBTranscationStatus" runat="server" EnableViewState="false" Visible="false" />
        <asp:Label ID="lblInsertExists" runat="server" EnableViewState="false" ForeColor="Red" Visible="false" />
    </asp:Panel>
</asp:Content>
