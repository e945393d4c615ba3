/*
 * Test fixture shared by the "site" collection: the constructor finds start.sh above the test
 * binaries, runs it with KWIC_DB set to a new temporary SQLite file, and polls Home.aspx until it
 * answers. Tests seed or read that file through Sql and drive pages through Get and Post. Dispose
 * kills the process tree and deletes the file.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace KWIC.Tests;

// Starts the site with start.sh, as the README does, on a new database, and talks to it over HTTP.
public sealed class Site : IDisposable
{
    /// <summary>
    /// Client-side name prefix of controls in the content placeholder; Post adds it to every field
    /// name that does not start with "__".
    /// </summary>
    public const string Prefix = "ctl00$ContentPlaceHolder1$";
    readonly string database = Path.Combine(Path.GetTempPath(), "kwic-" + Guid.NewGuid() + ".db");
    readonly Process start;

    public HttpClient Client { get; } = new() { BaseAddress = new Uri("http://127.0.0.1:8080/"), Timeout = TimeSpan.FromMinutes(2) };

    public Site()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "start.sh")))
            root = Path.GetDirectoryName(root)!;
        start = Process.Start(new ProcessStartInfo("bash", Path.Combine(root, "start.sh")) { Environment = { ["KWIC_DB"] = database } })!;
        // Polls once a second for up to three minutes; Ready returns false on connection failures,
        // so the loop keeps waiting while the server starts.
        for (var deadline = DateTime.Now.AddMinutes(3); !Ready(); Thread.Sleep(1000))
            if (DateTime.Now > deadline)
                throw new TimeoutException("the site did not start");
    }

    bool Ready()
    {
        try
        {
            return Client.GetAsync("SyveTec/KWIC/Home.aspx").Result.IsSuccessStatusCode;
        }
        catch (AggregateException)
        {
            return false;
        }
    }

    public List<string> Sql(string sql)
    {
        using var connection = new SqliteConnection("Data Source=" + database);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        using var reader = command.ExecuteReader();
        var rows = new List<string>();
        // Returns the first column of each row as a string, so queries should select one text
        // column; an INSERT gives an empty list.
        while (reader.Read())
            rows.Add(reader.GetString(0));
        return rows;
    }

    public Task<string> Get(string page) => Client.GetStringAsync("SyveTec/KWIC/" + page);

    public async Task<string> Post(string page, string html, params (string Name, string Value)[] fields)
    {
        var form = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        foreach (var (name, value) in fields)
            form[name.StartsWith("__") ? name : Prefix + name] = value;
        var response = await Client.PostAsync("SyveTec/KWIC/" + page, new FormUrlEncodedContent(form));
        return await response.Content.ReadAsStringAsync();
    }

    public void Dispose()
    {
        start.Kill(true);
        start.WaitForExit();
        // Pooled connections left by Sql can keep the file open, so pools are cleared before the
        // delete.
        SqliteConnection.ClearAllPools();
        File.Delete(database);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site>
{
}
