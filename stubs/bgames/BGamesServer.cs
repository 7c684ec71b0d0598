// Stands in for the bGames server: players, login, their five attributes' points and spending them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class BGamesServer
{
    public class Player
    {
        public int id_players { get; set; }
        public string name { get; set; }
        public string password { get; set; }
        public string email { get; set; }
        public int age { get; set; }
        public string external_type { get; set; }
        public string external_id { get; set; }
        public string desktop_key { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public Dictionary<string, int> points { get; set; }
    }

    public static readonly string[] Urls = { "http://localhost:3010", "http://localhost:3001", "http://localhost:3002" };

    // Attribute ids are 1..5 in this order.
    public static readonly string[] Attributes = { "Social", "Physical", "Affective", "Cognitive", "Linguistic" };

    // Builds the server, starts it and returns it; StopAsync / Dispose it to stop it.
    public static WebApplication Start(string dataFile = null)
    {
        if (dataFile == null)
            dataFile = Path.Combine(Path.GetDirectoryName(typeof(BGamesServer).Assembly.Location), "players.json");
        List<Player> players = JsonSerializer.Deserialize<List<Player>>(File.ReadAllText(dataFile));
        object gate = new object();

        WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            ContentRootPath = AppContext.BaseDirectory
        });
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.UseUrls(Urls);
        WebApplication app = builder.Build();

        app.MapGet("/player/{name}/{password}", (string name, string password) =>
        {
            Player p = players.FirstOrDefault(x => x.name == name && x.password == password);
            return p == null ? "Invalid username or password" : p.id_players.ToString();
        });

        app.MapGet("/players/{id}", (string id) =>
        {
            List<object> found = players.Where(x => x.id_players.ToString() == id).Select(Public).ToList();
            return Json(found);
        });

        app.MapGet("/players", () => Json(players.Select(Public).ToList()));

        app.MapGet("/player_all_attributes/{id}", (string id) =>
        {
            Player p = players.FirstOrDefault(x => x.id_players.ToString() == id);
            if (p == null)
                return Fail(404, "Player not found");
            lock (gate)
            {
                return Json(Attributes.Select((a, i) => (object)new { id_attributes = i + 1, name = a, data = p.points[a] }).ToList());
            }
        });

        app.MapGet("/attributes_all", () =>
            Json(Attributes.Select((a, i) => (object)new { id_attributes = i + 1, name = a }).ToList()));

        app.MapPost("/spend_attribute", async (HttpRequest request) =>
        {
            if (!request.HasFormContentType)
                return Fail(400, "Expected form fields id_player, id_attributes, new_data");
            IFormCollection form = await request.ReadFormAsync();
            if (!int.TryParse(form["id_player"], out int idPlayer) ||
                !int.TryParse(form["id_attributes"], out int idAttribute) ||
                !int.TryParse(form["new_data"], out int amount) || amount < 0)
                return Fail(400, "Expected form fields id_player, id_attributes, new_data");

            Player p = players.FirstOrDefault(x => x.id_players == idPlayer);
            if (p == null)
                return Fail(404, "Player not found");
            if (idAttribute < 1 || idAttribute > Attributes.Length)
                return Fail(404, "Attribute not found");

            string attribute = Attributes[idAttribute - 1];
            lock (gate)
            {
                if (p.points[attribute] < amount)
                    return Fail(400, "Not enough points");
                p.points[attribute] -= amount;
                return Json(new { id_player = idPlayer, id_attributes = idAttribute, name = attribute, data = p.points[attribute] });
            }
        });

        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    private static object Public(Player p)
    {
        return new
        {
            p.id_players, p.name, p.email, p.age, p.external_type, p.external_id, p.desktop_key, p.created_at, p.updated_at
        };
    }

    private static IResult Fail(int statusCode, string message)
    {
        return Results.Text(message, "text/plain", statusCode: statusCode);
    }

    private static IResult Json(object value)
    {
        return Results.Text(JsonSerializer.Serialize(value), "application/json");
    }
}
