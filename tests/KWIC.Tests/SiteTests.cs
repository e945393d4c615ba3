/*
 * End-to-end tests that drive the running site over HTTP and seed its SQLite database directly
 * through the shared Site fixture. Search, LogIn and AddUrl post forms built on a fetched or
 * earlier posted page, so its hidden fields go along, and Results and Options scrape values out of
 * the returned HTML. All tests use one database, so rows one test adds stay visible to the others.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace KWIC.Tests;

[Collection("site")]
public class SiteTests(Site site)
{
    /// <summary>
    /// Takes the text of each table cell that is directly followed by a cell starting with a link,
    /// which picks the descriptor out of each result row.
    /// </summary>
    static List<string> Results(string html) =>
        Regex.Matches(html, @"<td>([^<]*)</td>\s*<td><a").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();

    /// <summary>
    /// Cuts the HTML from the list box's id to the next &lt;/select&gt; and returns its option
    /// values in page order; if the list box is absent, the index throws, so tests check absence
    /// with DoesNotContain.
    /// </summary>
    static List<string> Options(string html, string listBox) =>
        Regex.Matches(html.Split("id=\"ctl00_ContentPlaceHolder1_" + listBox + "\"")[1].Split("</select>")[0], "<option value=\"([^\"]*)\"")
            .Select(m => m.Groups[1].Value).ToList();

    async Task<string> Search(string text, string andOrNot, bool caseSensitive = false)
    {
        var fields = new List<(string, string)> { ("txtSearch", text), ("rblAndOrNot", andOrNot), ("btnSearch", "Search") };
        if (caseSensitive)
            fields.Add(("cbCaseSensitive", "on"));
        // A fresh GET of index.aspx supplies the hidden fields, so each search starts from a new
        // page state rather than from an earlier post.
        return await site.Post("index.aspx", await site.Get("index.aspx"), fields.ToArray());
    }

    async Task<string> Completions(string prefix)
    {
        // The prefix is pasted into the JSON unescaped, so it must hold no quotes or backslashes;
        // replies are checked as {"d":[...]}.
        var json = "{\"prefixText\":\"" + prefix + "\",\"count\":10}";
        var response = await site.Client.PostAsync("AutoComplete.asmx/GetCompletionList", new StringContent(json, Encoding.UTF8, "application/json"));
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Builds a stored password as base64 salt, a colon and the base64 of a 32-byte PBKDF2-SHA256
    /// hash over 100000 iterations; log-in succeeds only if the site checks passwords in this form.
    /// </summary>
    static string Hashed(string password)
    {
        var salt = RandomNumberGenerator.GetBytes(16);
        return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, salt, 100000, HashAlgorithmName.SHA256, 32));
    }

    async Task<string> LogIn(string name, string password) =>
        await site.Post("Dashboard.aspx", await site.Get("Dashboard.aspx"), ("txtBoxAdminName", name), ("txtBoxAdminPass", password), ("btnLogin", "Log in"));

    Task<string> AddUrl(string html, string id1, string id2, string id3) =>
        site.Post("Dashboard.aspx", html, ("txtBoxIdentifier1", id1), ("txtBoxIdentifier2", id2), ("txtBoxIdentifier3", id3),
            ("DomainDropDownList", ".org"), ("btnAddURL", "Add URL"));

    [Fact]
    public async Task EveryMenuLinkOpensItsPageThroughTheMasterPage()
    {
        var links = Regex.Matches(await site.Get("Home.aspx"), "href=\"([^\"]+)\" class=\"ctl00_NavigationMenu").Select(m => m.Groups[1].Value).ToList();

        Assert.Equal(new[] { "Home", "index", "Dashboard", "ProjectDetails", "About_us" }.Select(p => "/SyveTec/KWIC/" + p + ".aspx"), links);
        foreach (var link in links)
            Assert.Contains("id=\"ctl00_NavigationMenu\"", await site.Client.GetStringAsync(link));
    }

    [Fact]
    public async Task CompletionOffersTheDescriptorsThatStartWithThePrefixInAnyCase()
    {
        // Completion must match the prefix in any case and only at the start of a descriptor, so
        // "qUOK" finds it and "island" finds nothing.
        site.Sql("INSERT INTO url_info VALUES ('Quokka island', 'http://quokka.island.com', '12/10/2026')");

        Assert.Equal("{\"d\":[\"Quokka island\"]}", await Completions("qUOK"));
        Assert.Equal("{\"d\":[]}", await Completions("island"));
    }

    /// <summary>
    /// In the first case the period splits the text into the sentences kiwi and mango, and OR finds
    /// descriptors having either as a whole keyword in any case, so kiwifruit is left out; in the
    /// last, case-sensitive, case Kiwi mango drops out.
    /// </summary>
    [Theory]
    [InlineData("kiwi. mango", "OR", false, "Kiwi mango|kiwi papaya", "guava papaya|kiwifruit")]
    [InlineData("the kiwi mango", "AND", false, "Kiwi mango", "kiwi papaya|guava papaya|kiwifruit")]
    [InlineData("kiwi mango", "NOT", false, "guava papaya|kiwifruit", "Kiwi mango|kiwi papaya")]
    [InlineData("kiwi", "OR", true, "kiwi papaya", "Kiwi mango|guava papaya|kiwifruit")]
    public async Task SearchFindsTheDescriptorsByTheKeywordsOfItsShifts(string text, string andOrNot, bool caseSensitive, string found, string notFound)
    {
        // The theory's cases share the database, so only the first case to run inserts these rows.
        if (site.Sql("SELECT url_descriptor FROM url_info WHERE url_descriptor = 'kiwifruit'").Count == 0)
            site.Sql("INSERT INTO url_info VALUES ('Kiwi mango', 'http://kiwi.mango.com', '12/10/2026'), ('kiwi papaya', 'http://kiwi.papaya.com', '12/10/2026'), " +
                "('guava papaya', 'http://guava.papaya.com', '12/10/2026'), ('kiwifruit', 'http://kiwifruit.com', '12/10/2026')");

        var results = Results(await Search(text, andOrNot, caseSensitive));

        Assert.All(found.Split('|'), d => Assert.Contains(d, results));
        Assert.All(notFound.Split('|'), d => Assert.DoesNotContain(d, results));
    }

    [Fact]
    public async Task NextPageShowsTheRestOfTheResults()
    {
        // Two-digit names make text order match number order, so the first page holds pager 00 to
        // pager 09 and Next shows pager 10 and pager 11.
        site.Sql("INSERT INTO url_info VALUES " + string.Join(", ", Enumerable.Range(0, 12).Select(i => $"('pager {i:00}', 'http://pager.{i:00}.com', '12/10/2026')")));
        var first = await Search("pager", "OR");

        // The search text and choice are posted again with the first page's hidden fields,
        // together with the pager's Next button.
        var next = await site.Post("index.aspx", first, ("txtSearch", "pager"), ("rblAndOrNot", "OR"), ("DataPager$ctl00$ctl01", "Next"));

        Assert.Equal(Enumerable.Range(0, 10).Select(i => $"pager {i:00}"), Results(first));
        Assert.Equal(new[] { "pager 10", "pager 11" }, Results(next));
    }

    [Fact]
    public async Task XrayShowsTheStepsOfTheLastSearchWhileTicked()
    {
        // For "the red fox. fox" the expected lists run: the shifts are the rotations other than
        // each sentence itself, NECS keeps the sentences and shifts that do not open with a noise
        // word, so "the red fox" moves to lboxRS, and ANECS sorts NECS.
        var searched = await Search("the red fox. fox", "OR");
        // Posting __EVENTTARGET as cbXray makes the post count as raised by that check box, as a
        // script postback would.
        var xray = ("__EVENTTARGET", Site.Prefix + "cbXray");

        var ticked = await site.Post("index.aspx", searched, ("txtSearch", "the red fox. fox"), ("rblAndOrNot", "OR"), xray, ("cbXray", "on"));
        // paged shows the lists survive a Next from the ticked page; unticked omits cbXray, which
        // ASP.NET reads as unchecked.
        var paged = await site.Post("index.aspx", ticked, ("txtSearch", "the red fox. fox"), ("rblAndOrNot", "OR"), ("cbXray", "on"), ("DataPager$ctl00$ctl01", "Next"));
        var unticked = await site.Post("index.aspx", ticked, ("txtSearch", "the red fox. fox"), ("rblAndOrNot", "OR"), xray);

        Assert.DoesNotContain("lboxSentences", searched);
        foreach (var page in new[] { ticked, paged })
        {
            Assert.Equal(new[] { "the red fox", "fox" }, Options(page, "lboxSentences"));
            Assert.Equal(new[] { "red fox the", "fox the red" }, Options(page, "lboxCS"));
            Assert.Equal(new[] { "fox", "red fox the", "fox the red" }, Options(page, "lboxNECS"));
            Assert.Equal(new[] { "fox", "fox the red", "red fox the" }, Options(page, "lboxANECS"));
            Assert.Equal(new[] { "the red fox" }, Options(page, "lboxRS"));
        }
        Assert.DoesNotContain("lboxSentences", unticked);
    }

    [Fact]
    public async Task AdminLogInShowsTheDataEntryPanelOnlyForAStoredAdmin()
    {
        var stored = Hashed("right");
        site.Sql($"INSERT INTO admin VALUES ('keeper', '{stored}')");

        var passed = await LogIn("keeper", "right");
        var failed = await LogIn("keeper", "wrong");
        // Using the stored salt and hash string itself as the password must fail, showing the
        // typed password is hashed rather than compared with the column.
        var storedText = await LogIn("keeper", stored);

        Assert.Contains("DataEntryPanel", passed);
        Assert.DoesNotContain("lblUserNotExistsError", passed);
        Assert.DoesNotContain("DataEntryPanel", failed);
        Assert.Contains("No admin has that name and password.", failed);
        Assert.Contains("No admin has that name and password.", storedText);
    }

    [Fact]
    public async Task AddedUrlStoresItsNoiseFreeShiftsOnce()
    {
        site.Sql($"INSERT INTO admin VALUES ('adder', '{Hashed("pass")}')");
        var panel = await LogIn("adder", "pass");
        // Of "the big apple" only the two shifts that do not open with "the" are stored, in rowid,
        // that is insertion, order.
        var stored = "SELECT url_descriptor FROM url_info WHERE url_hyplerlink = 'http://the.big.apple.org' ORDER BY rowid";

        var added = await AddUrl(panel, "the", "big", "apple");
        // Posting again from the page the first add returned must hit the hyperlink check, so no
        // row is stored twice.
        var again = await AddUrl(added, "the", "big", "apple");

        Assert.Contains("Generated descriptor: the big apple", added);
        Assert.Contains("Database was successfully updated!", added);
        Assert.Contains("Hyperlink enter already exists in the Database!", again);
        Assert.Equal(new[] { "apple the big", "big apple the" }, site.Sql(stored));
        Assert.Contains("big apple the", Results(await Search("apple", "AND")));
        Assert.Equal("{\"d\":[\"big apple the\"]}", await Completions("big a"));
    }

    [Fact]
    public async Task AddUrlRefusesIdentifiersOutOfOrderOrMissing()
    {
        site.Sql($"INSERT INTO admin VALUES ('checker', '{Hashed("pass")}')");
        var panel = await LogIn("checker", "pass");

        // An identifier may be filled only when those before it are, so a gap or a lone second one
        // gives lblBadUrlOrder, and three empty ones give lblNoIdentifierError.
        var badOrder = await AddUrl(panel, "one", "", "three");
        var secondOnly = await AddUrl(panel, "", "two", "");
        var none = await AddUrl(panel, "", "", "");

        Assert.Contains("lblBadUrlOrder", badOrder);
        Assert.Contains("lblBadUrlOrder", secondOnly);
        Assert.Contains("lblNoIdentifierError", none);
        Assert.Empty(site.Sql("SELECT url_descriptor FROM url_info WHERE url_hyplerlink LIKE '%three%' OR url_hyplerlink LIKE '%two%'"));
    }
}
