<%@ WebService Language="C#" CodeBehind="AutoComplete.asmx.cs" Class="AutoComplete" %>
