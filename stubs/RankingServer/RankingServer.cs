// Stand-in for the game's ranking web server: answers GRanking's two forms, whatever the host and path.
// action=send (score, name) stores the name's score and answers CreatData for a new name, UpdateData when the
// score beats the stored one, NoUpdateData otherwise; action=GetScore answers "name/score," for every stored
// score, best first. Scores live in memory while it runs. It listens on http://127.0.0.1:8080, or on the
// address given as its first argument; the game reaches it through http_proxy.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class RankingServer
{
    public static void Main(string[] args)
    {
        Build().Run(args.Length > 0 ? args[0] : "http://127.0.0.1:8080");
    }

    public static WebApplication Build()
    {
        WebApplication app = WebApplication.CreateBuilder().Build();
        var scores = new Dictionary<string, int>();
        app.Map("{**path}", async (HttpRequest request) =>
        {
            IFormCollection form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
            string name = form["name"];
            int score;
            lock (scores)
            {
                if (form["action"] == "GetScore")
                    return Results.Text(string.Concat(scores.OrderByDescending(s => s.Value).Select(s => s.Key + "/" + s.Value + ",")));
                if (form["action"] != "send" || string.IsNullOrEmpty(name) || !int.TryParse(form["score"], out score))
                    return Results.BadRequest();
                int old;
                string answer = !scores.TryGetValue(name, out old) ? "CreatData" : score > old ? "UpdateData" : "NoUpdateData";
                if (answer != "NoUpdateData") scores[name] = score;
                return Results.Text(answer);
            }
        });
        return app;
    }
}
