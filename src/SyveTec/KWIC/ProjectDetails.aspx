<%@ Page Title="Project details" Language="C#" MasterPageFile="~/SyveTec/KWIC/MasterPage.master" AutoEventWireup="true" CodeBehind="ProjectDetails.aspx.cs" Inherits="SyveTec.ProjectDetails" %>

<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Project details</h1>
    <p>Each URL's descriptor is shifted circularly, freed of noise words and alphabetized.</p>
    <ul>
        <li><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/SyveTec/KWIC/index.aspx" Text="Search" /></li>
        <li><asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="~/SyveTec/KWIC/Dashboard.aspx" Text="Dashboard" /></li>
        <li><asp:HyperLink ID="HyperLink3" runat="server" NavigateUrl="~/AutoComplete.asmx" Text="Completion service" /></li>
        <li><asp:HyperLink ID="HyperLink4" runat="server" NavigateUrl="~/SyveTec/KWIC/About_us.aspx" Text="About us" /></li>
    </ul>
</asp:Content>
