/*
 * Runs the ranking jobs against a local server that the class fixture starts once for all tests in
 * the class and stops when they finish. The fixture binds the server to port 0 on loopback so the
 * system picks a free port, then points the http_proxy variable at the bound address, which is
 * where the game's ranking requests are expected to go. Each test plays a game to its results with
 * Play, uploads under an ID and reads the replies from the message labels.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

// Jobs 11 and 13: the game reaches the ranking server stand-in, started here on this machine, through http_proxy.
public class RankingTests : IClassFixture<RankingTests.Server>
{
    public class Server : IDisposable
    {
        private readonly WebApplication app = RankingServer.Build();

        public Server()
        {
            app.Urls.Add("http://127.0.0.1:0");
            app.StartAsync().Wait();
            // The address is read only after starting, because only then does it carry the port
            // the system chose.
            Environment.SetEnvironmentVariable("http_proxy", app.Urls.First());
        }

        public void Dispose() { app.StopAsync().Wait(); }
    }

    /// <summary>
    /// Plays a game that knocks that many boxes into the nest, then opens the upload from the
    /// results.
    /// </summary>
    static void PlayAndUpload(int boxes)
    {
        Play.PlayToResults(boxes);
        Play.Type("click btn_Upload");
    }

    [Fact]
    public void A_score_uploads_under_an_id_once_and_a_lower_one_is_refused()
    {
        Play.Returning();
        PlayAndUpload(0);
        // With no ID typed the upload is refused, and the panel stays open until it is cancelled.
        Play.Type("click btn_IDOK");
        Assert.Equal("Invalid Text. Please change ID", Play.Text("label_CheckMessage"));
        Play.Type("click btn_IDCancel");
        Assert.False(Play.Visible("panel_RankingID"));
        Play.Type("click btn_Upload", "type label_Id ann", "click btn_IDOK", "wait 0.1");
        Assert.Equal("Success : Score Upload OK!", Play.Text("label_Message"));
        Assert.True(Play.Visible("panel_GameOver"));
        // A second upload from the same results is refused.
        Play.Type("click btn_Upload");
        Assert.Equal("Has already been registered", Play.Text("label_Message"));

        Play.Type("click btn_Restart");
        PlayAndUpload(2);
        Play.Type("type label_Id ann", "click btn_IDOK", "wait 0.1");
        // A later, higher score under the same ID replaces the saved one, and a lower one after
        // that is refused.
        Assert.Equal(" Success : Score Update OK!", Play.Text("label_Message"));
        Play.Type("click btn_Restart");
        PlayAndUpload(0);
        Play.Type("type label_Id ann", "click btn_IDOK", "wait 0.1");
        Assert.Equal(" Fail : The higher the score exists in your ID!", Play.Text("label_Message"));
    }

    [Fact]
    public void The_ranking_lists_every_score_best_first_and_closes()
    {
        Play.Returning();
        PlayAndUpload(1);
        Play.Type("type label_Id bea", "click btn_IDOK", "wait 0.1", "click btn_Restart", "wait 1");
        int total = PlayerPrefs.GetInt("BestScore");
        Play.Type("click btn_ranking");
        Assert.True(Play.Visible("sp_loading"));
        Play.Type("wait 1");
        Assert.False(Play.Visible("sp_loading"));
        var rows = Play.Object("Grid").transform;
        Assert.True(rows.childCount >= 1);
        int[] scores = Enumerable.Range(0, rows.childCount).Select(i => int.Parse(rows.GetChild(i).FindChild("score").GetComponent<UILabel>().text)).ToArray();
        // The rows must already be sorted from the highest score down.
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        int bea = Enumerable.Range(0, rows.childCount).Single(i => rows.GetChild(i).FindChild("id").GetComponent<UILabel>().text == "bea");
        Assert.Equal(total, scores[bea]);
        // The rank label is the row's position counted from 1.
        Assert.Equal((bea + 1).ToString(), rows.GetChild(bea).FindChild("rank").GetComponent<UILabel>().text);
        Play.Type("click sp_close", "wait 1");
        // Closing the ranking empties the grid.
        Assert.Equal(0, rows.childCount);
        Assert.True(Play.Visible("btn_start"));
    }
}
