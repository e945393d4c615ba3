<%@ Page Title="About us" Language="C#" MasterPageFile="~/SyveTec/KWIC/MasterPage.master" AutoEventWireup="true" CodeBehind="About_us.aspx.cs" Inherits="SyveTec.About_us" %>

<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>About us</h1>
    <p>SyveTec builds the KWIC search.</p>
</asp:Content>
