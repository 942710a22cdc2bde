// Stand-in for the game's web servers: the score service (submit today's score, today's top
// scores) and the web pages that the game's internet checks fetch. Run with the port as the only
// argument; clients use it as their HTTP proxy, so requests arrive with the full address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

int port = int.Parse(args[0]);
var entries = new List<(string Username, string Mobilenumber, long Score, DateTime Day)>();

WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
builder.Logging.ClearProviders();
WebApplication app = builder.Build();

app.Run(async context =>
{
    HttpRequest request = context.Request;
    string r = request.Query["r"];
    if (r == "webservice/submittodayscore")
    {
        long.TryParse(request.Query["score"], out long score);
        lock (entries)
            entries.Add((request.Query["username"].ToString(), request.Query["mobilenumber"].ToString(), score, DateTime.Today));
        await context.Response.WriteAsJsonAsync(new { status = "ok" });
    }
    else if (r == "webservice/todaytopscore")
    {
        List<(string Username, string Mobilenumber, long Score, DateTime Day)> today;
        lock (entries)
            today = entries.Where(e => e.Day == DateTime.Today).ToList();
        await context.Response.WriteAsJsonAsync(today.OrderByDescending(e => e.Score).Take(10)
            .Select(e => new { username = e.Username, mobilenumber = e.Mobilenumber, score = e.Score }));
    }
    else
    {
        context.Response.ContentType = "text/html";
        await context.Response.WriteAsync(
            "<html itemscope itemtype=\"http://schema.org/WebPage\"><head><title>Page</title></head><body></body></html>");
    }
});

string url = "http://127.0.0.1:" + port;
app.Urls.Add(url);
await app.StartAsync();
Console.WriteLine("Score server stand-in listening on " + url + " (use it as the HTTP proxy)");
await app.WaitForShutdownAsync();
