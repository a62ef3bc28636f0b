using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Drives the running site (./start.sh, with tests/data.sql loaded) over HTTP as a browser does.
public class PaymentTests
{
    /// <summary>
    /// Redirects aren't followed so 302 and Location can be asserted; cookies keep the sign-in.
    /// </summary>
    readonly HttpClient client = new(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };

    /// <summary>
    /// Posting to the login URL signs in as admin; with a ReturnUrl it answers with a redirect
    /// back.
    /// </summary>
    async Task<HttpResponseMessage> SignIn(string returnUrl) =>
        await client.PostAsync(returnUrl, new FormUrlEncodedContent(new Dictionary<string, string> { ["name"] = "admin" }));

    async Task<string> Page(string query)
    {
        await SignIn("stubs/Login.aspx");
        return await client.GetStringAsync("Payment.aspx?" + query);
    }

    // Posts the page's server form back with its hidden fields, as the browser does.
    async Task<HttpResponseMessage> PostBack(string page, params (string Name, string Value)[] fields)
    {
        // Hidden fields such as view state are replayed; the pattern relies on name, id, value
        // attribute order.
        var form = Regex.Matches(page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Concat(fields)
            .Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2));
        return await client.PostAsync("Payment.aspx?areaid=1", new FormUrlEncodedContent(form));
    }

    async Task<string> Search(params (string, string)[] boxes)
    {
        var page = await Page("areaid=1");
        // The search button's name makes the server handle the post as a search.
        var response = await PostBack(page, boxes.Append(("DropDownList1", "1")).Append(("search", "查询")).ToArray());
        return await response.Content.ReadAsStringAsync();
    }

    static string Rows(string html) => string.Join(",", Regex.Matches(html, "<tr><td>(P\\d+)</td>").Select(m => m.Groups[1].Value));

    /// <summary>
    /// Descending payment numbers: Numbers(45, 26) gives P45,P44,…,P26.
    /// </summary>
    static string Numbers(int from, int to) => string.Join(",", Enumerable.Range(to, from - to + 1).Reverse().Select(i => "P" + i));

    static string Label(string html, string id) => Regex.Match(html, $"<span id=\"{id}\"[^>]*>(.*?)</span>").Groups[1].Value;

    static bool Disabled(string html, string id) => html.Contains($"<span id=\"{id}\" class=\"aspNetDisabled\">");

    [Fact]
    public async Task SignInGate()
    {
        var response = await client.GetAsync("Payment.aspx?areaid=1");
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        var login = response.Headers.Location!.OriginalString;
        Assert.Equal("/stubs/Login.aspx?ReturnUrl=%2fPayment.aspx%3fareaid%3d1", login);
        Assert.Equal("/Payment.aspx?areaid=1", (await SignIn(login)).Headers.Location!.OriginalString);
        Assert.Contains("<h3>一区 充值查询</h3>", await client.GetStringAsync("Payment.aspx?areaid=1"));
    }

    [Fact]
    public async Task ListsAnAreasFirstPage()
    {
        var html = await Page("areaid=1");
        Assert.Contains("<h3>一区 充值查询</h3>", html);
        // Twenty rows per page: 45 rows make pages of 20, 20 and 5, so PageSize shows 3.
        Assert.Equal(Numbers(45, 26), Rows(html));
        Assert.Equal("45", Label(html, "Allnum"));
        Assert.Equal("1", Label(html, "Nowpage"));
        Assert.Equal("3", Label(html, "PageSize"));
        // The first-page link uses Currentpage=0; next and last use page numbers 2 and 3.
        Assert.Equal("<a href=?Currentpage=0&areaid=1>首页</a>", Label(html, "Toppage"));
        Assert.Equal("<a href=?Currentpage=2&areaid=1>下一页</a>", Label(html, "Downpage"));
        Assert.Equal("<a href=?Currentpage=3&areaid=1>尾页</a>", Label(html, "Endpage"));
        Assert.Equal(3, Regex.Matches(html, "<option").Count);
        Assert.Contains("<td>P45</td><td>u0</td><td>网银支付</td><td>02/14/2026 00:00:00</td><td>成功|已发送|已改库</td>", html);
        Assert.Contains("<td>P44</td><td>u2</td><td>A11</br>A12</td><td>02/13/2026 00:00:00</td><td></td>", html);
    }

    [Fact]
    public async Task AreaWithNoRowsKeepsTheDefaults()
    {
        var html = await Page("areaid=2");
        Assert.Contains("<h3>二区 充值查询</h3>", html);
        Assert.Equal("", Rows(html));
        Assert.Equal("0", Label(html, "Allnum"));
        Assert.Equal("首页", Label(html, "Toppage"));
        Assert.DoesNotContain("<option", html);
    }

    [Fact]
    public async Task PagingLinks()
    {
        var first = await Page("Currentpage=0&areaid=1");
        Assert.Equal(Numbers(45, 26), Rows(first));
        // On the first page Nextpage is disabled; on the last, Downpage.
        Assert.True(Disabled(first, "Nextpage") && !Disabled(first, "Downpage"));
        var last = await client.GetStringAsync("Payment.aspx?Currentpage=3&areaid=1");
        Assert.Equal(Numbers(5, 1), Rows(last));
        Assert.True(Disabled(last, "Downpage") && !Disabled(last, "Nextpage"));
    }

    [Theory]
    [InlineData("paymentNum", "P1", "P1")]
    [InlineData("GameNum", "u1", "P43,P40,P37,P34,P31,P28,P25,P22,P19,P16,P13,P10,P7,P4,P1")]
    [InlineData("cardNum", "12", "P44,P12")]
    [InlineData("startDate", "2026-02-10", "P45,P44,P43,P42,P41")]
    [InlineData("endDate", "2026-01-03", "P3,P2,P1")]
    [InlineData("paymentNum", "P1' or '1'='1", "")]
    public async Task EachSearchBoxNarrowsTheList(string box, string value, string rows)
    {
        var html = await Search((box, value));
        Assert.Equal(rows, Rows(html));
        // Every result fits one page, so Allnum equals the listed rows.
        Assert.Equal(rows.Split(',', StringSplitOptions.RemoveEmptyEntries).Length.ToString(), Label(html, "Allnum"));
    }

    [Fact]
    public async Task SearchByDateRange()
    {
        // Both ends of the range are inclusive.
        Assert.Equal("P4,P3,P2", Rows(await Search(("startDate", "2026-01-02"), ("endDate", "2026-01-04"))));
        var reversed = await Search(("startDate", "2026-01-04"), ("endDate", "2026-01-02"));
        // A reversed range writes an alert ahead of the page and leaves the list unfiltered.
        Assert.StartsWith("<script>alert('开始时间大于结束时间,请重新输入时间！');</script>", reversed);
        Assert.Equal("45", Label(reversed, "Allnum"));
    }

    [Fact]
    public async Task ChoosingAPageInTheListOpensThatPage()
    {
        var response = await PostBack(await Page("areaid=1"), ("__EVENTTARGET", "DropDownList1"), ("DropDownList1", "3"));
        // Choosing a page redirects to its paging URL rather than rendering in place.
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        var target = response.Headers.Location!.OriginalString;
        Assert.EndsWith("Payment.aspx?Currentpage=3&areaid=1", target);
        var html = await client.GetStringAsync(target);
        Assert.Equal(Numbers(5, 1), Rows(html));
        Assert.Contains("<option selected=\"selected\" value=\"3\">3</option>", html);
        // A search from page 3 that yields one page shows that page.
        var searched = await (await PostBack(html, ("DropDownList1", "3"), ("GameNum", "u1"), ("search", "查询"))).Content.ReadAsStringAsync();
        // A new search starts at page 1 whatever page it came from.
        Assert.Equal("1", Label(searched, "Nowpage"));
        Assert.StartsWith("P43,P40,", Rows(searched));
    }
}
