<%@ Page Title="Search" Language="C#" MasterPageFile="~/SyveTec/KWIC/MasterPage.master" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="SyveTec.index" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>

<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <ajaxToolkit:ToolkitScriptManager ID="ToolkitScriptManager" runat="server" />
    <h1>Search</h1>
    <p>
        <asp:CheckBox ID="cbXray" runat="server" Text="X-ray" AutoPostBack="true" OnCheckedChanged="cbXray_CheckedChanged" />
        <asp:CheckBox ID="cbCaseSensitive" runat="server" Text="Case sensitive" />
    </p>
    <asp:Label ID="lblWarningMaxLen" runat="server" Text="Enter one or more sentences, separated by '.', of at most 200 characters." />
    <p>
        <asp:TextBox ID="txtSearch" runat="server" Columns="60" />
        <ajaxToolkit:AutoCompleteExtender ID="autoComplete" runat="server" TargetControlID="txtSearch"
            ServicePath="~/AutoComplete.asmx" ServiceMethod="GetCompletionList" MinimumPrefixLength="1" CompletionSetCount="10" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:RegularExpressionValidator ID="revSearch" runat="server" ControlToValidate="txtSearch" Display="Dynamic"
            ValidationExpression="[\s\S]{1,200}" ErrorMessage="The search text is longer than 200 characters." />
        <asp:RequiredFieldValidator ID="rfvtxtSearch" runat="server" ControlToValidate="txtSearch" Display="Dynamic"
            ErrorMessage="Enter the text to search for." />
    </p>
    <asp:RadioButtonList ID="rblAndOrNot" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Text="Any of the words (OR)" Value="OR" Selected="True" />
        <asp:ListItem Text="All of the words (AND)" Value="AND" />
        <asp:ListItem Text="None of the words (NOT)" Value="NOT" />
    </asp:RadioButtonList>
    <asp:Label ID="lblDBError" runat="server" ForeColor="Red" />
    <asp:Panel ID="detailsPanel" runat="server" Visible="false">
        <asp:Label ID="lblSentences" runat="server" Text="Sentences" /><br />
        <asp:ListBox ID="lboxSentences" runat="server" Rows="5" /><br />
        <asp:Label ID="lblCSList" runat="server" Text="Circular shifts" /><br />
        <asp:ListBox ID="lboxCS" runat="server" Rows="5" /><br />
        <asp:Label ID="lblNECS" runat="server" Text="Noise-free circular shifts" /><br />
        <asp:ListBox ID="lboxNECS" runat="server" Rows="5" /><br />
        <asp:Label ID="lblANECS" runat="server" Text="Alphabetized noise-free circular shifts" /><br />
        <asp:ListBox ID="lboxANECS" runat="server" Rows="5" /><br />
        <asp:Label ID="lblRS" runat="server" Text="Eliminated circular shifts" /><br />
        <asp:ListBox ID="lboxRS" runat="server" Rows="5" />
    </asp:Panel>
    <h2><asp:Label ID="lblSRText" runat="server" Text="Search results" Visible="false" /></h2>
    <asp:ListView ID="lvSearchResults" runat="server" Visible="false" OnPagePropertiesChanging="ChangePage">
        <LayoutTemplate>
            <table>
                <tr><th>Descriptor</th><th>Hyperlink</th><th>Date modified</th></tr>
                <tr id="itemPlaceholder" runat="server" />
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# HttpUtility.HtmlEncode(Eval("url_descriptor")) %></td>
                <td><a href="<%# HttpUtility.HtmlEncode(Eval("url_hyplerlink")) %>"><%# HttpUtility.HtmlEncode(Eval("url_hyplerlink")) %></a></td>
                <td><%# HttpUtility.HtmlEncode(Eval("date_modified")) %></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No URL matches.</EmptyDataTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager" runat="server" PagedControlID="lvSearchResults" PageSize="10">
        <Fields>
            <asp:NextPreviousPagerField ButtonType="Button" />
        </Fields>
    </asp:DataPager>
</asp:Content>
