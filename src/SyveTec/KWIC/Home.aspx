<%@ Page Title="Home" Language="C#" MasterPageFile="~/SyveTec/KWIC/MasterPage.master" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="SyveTec.Home" %>

<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h1>Key word in context</h1>
    <p>Search the stored URLs by the words of their descriptors.</p>
</asp:Content>
