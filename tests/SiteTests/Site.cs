using System.Text.Json;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiteTests;

/// <summary>
/// Calls the started site: form POST to /Service.asmx/Method, the answer's string element read back.
/// </summary>
public static class Site
{
    public const string User = "C0001", Password = "localpass";
    static readonly HttpClient Http = new() { BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8088") };

    public static string Send(HttpContent content, string path)
    {
        var resp = Http.PostAsync(path, content).Result;
        return resp.Content.ReadAsStringAsync().Result;
    }

    /// <summary>Name and value pairs, sent as a form; the text of the answer's root element.</summary>
    public static string Call(string path, params string[] pairs)
    {
        var form = pairs.Chunk(2).Select(p => new KeyValuePair<string, string>(p[0], p[1]));
        return XDocument.Parse(Send(new FormUrlEncodedContent(form), path)).Root.Value;
    }

    /// <summary>The ReturnModel of a business method called with the interface account.</summary>
    public static JsonElement Answer(string path, params string[] pairs)
    {
        return JsonDocument.Parse(Call(path, ["username", User, "password", Password, .. pairs])).RootElement;
    }

    /// <summary>The parsed result of an answer that must be "ok".</summary>
    public static JsonElement Result(string path, params string[] pairs)
    {
        var md = Answer(path, pairs);
        Assert.True(md.GetProperty("isok").GetString() == "ok", md.ToString());
        return JsonDocument.Parse(md.GetProperty("result").GetString()).RootElement;
    }

    public static string[] Values(JsonElement list, string field)
    {
        return list.EnumerateArray().Select(x => x.GetProperty(field).GetString()).ToArray();
    }
}
