<%@ WebService Language="C#" CodeBehind="src/ZenbeViaOpenWebservice.asmx.cs" Class="seldeRel.ZenbeViaOpenWebservice" %>
