<%@ WebService Language="C#" CodeBehind="src/seldeRel.asmx.cs" Class="seldeRel.seldeRel" %>
