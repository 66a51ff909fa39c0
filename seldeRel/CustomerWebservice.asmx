<%@ WebService Language="C#" CodeBehind="src/CustomerWebservice.asmx.cs" Class="seldeRel.CustomerWebservice" %>
