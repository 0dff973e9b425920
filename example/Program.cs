// The start. Unity can't run here, so this does the engine's part: Scene builds the scene that the
// editor would, and Main plays the match written on its command line and prints what a player sees:
//   dotnet run --project example -- 1:2 1:3 0:1 Home
// Character 0 is the player and 1 to N are AIs; each killer:victim is one kill; Continue, Home,
// Replay and LeaderBoard press those buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belderix;
using Belderix.BattleRoyal;
using Belderix.Enum;
using Belderix.Inventory;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public const float Step = 0.25f;
    static readonly InventoryType[] Weapons = { InventoryType.Pistol, InventoryType.Rifle, InventoryType.Shotgun, InventoryType.Sniper };
    public GameEnd gameEnd;
    public CharacterDB characterDB;
    public GameController gameController;
    public Generic generic;
    public AdsManager ads;
    public LeaderBoardManager leaderBoard;
    public List<Sprite> flags;
    public List<GameEndPlayer> rows = new List<GameEndPlayer>();
    public List<CharacterDB.Info> characters = new List<CharacterDB.Info>();
    public List<HealthBar> healthBars = new List<HealthBar>();

    /// <summary>The scene the editor would hold, with the player as character 0; without adService it has no AdsManager.</summary>
    public static Scene Build(bool adService = true)
    {
        Engine.Reset();
        var s = new Scene();
        AdsManager.Instance = null;
        if (adService) s.ads = Add<AdsManager>();
        s.leaderBoard = Add<LeaderBoardManager>();
        s.generic = Add<Generic>();
        s.gameController = Add<GameController>();
        s.characterDB = Add<CharacterDB>();
        s.flags = new[] { "Red", "Green", "Blue" }.Select(n => new Sprite { name = "flag " + n }).ToList();
        Set(s.characterDB, "flags", s.flags);
        foreach (var type in System.Enum.GetValues<InventoryType>())
            s.generic.ivDetail.details.Add(new InventoryDetail.Detail { type = type, ivSprite = new Sprite { name = "icon " + type } });
        s.generic.gameData.SelectedMission = new GameData.Mission { Cash = 500, Xp = 120 };
        s.gameEnd = Add<GameEnd>();
        s.gameEnd.Continue.gameObject.AddComponent<Text>();
        for (int i = 0; i < 3; i++)
        {
            var row = Add<GameEndPlayer>();
            row.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100 * i);
            row.gameObject.SetActive(false);
            s.rows.Add(row);
        }
        Set(s.gameEnd, "players", s.rows);
        s.generic.gameData.playerInfo = s.AddCharacter(new CharacterDB.Info { name = "Player", flag = s.flags[0] });
        return s;
    }

    // A new object with that script, whose serialized fields are filled as a scene file fills them:
    // each empty GameObject or component field gets an object of its own, and each of the game's
    // serializable classes an instance, both filled in turn.
    static T Add<T>() where T : Component => (T)Load(new GameObject(typeof(T).Name).AddComponent(typeof(T)));

    static object Load(object target)
    {
        foreach (var f in target.GetType().GetFields(All))
        {
            if (f.GetValue(target) != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(target, new GameObject(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(target, Load(new GameObject(f.Name).AddComponent(f.FieldType)));
            else if (f.FieldType.Assembly == typeof(GameEnd).Assembly) f.SetValue(target, Load(Activator.CreateInstance(f.FieldType)));
        }
        return target;
    }

    public static object Get(object target, string field) => target.GetType().GetField(field, All).GetValue(target);
    static void Set(object target, string field, object value) => target.GetType().GetField(field, All).SetValue(target, value);

    /// <summary>What a player sees of a script: its texts and images, in order.</summary>
    public static string Seen(object target) => string.Join(" | ", target.GetType().GetFields(All)
        .Select(f => f.GetValue(target) switch { Text t => t.text, Image i => i.sprite?.name, _ => null })
        .Where(s => s != null));

    public static void Print(PickUpItem pickUp) =>
        Console.WriteLine($"pickup at {pickUp.transform.position}: {(pickUp.items == null ? "nothing" : string.Join(", ", pickUp.items))}, model {pickUp.modelType}");

    public CharacterDB.Info AddCharacter(CharacterDB.Info info)
    {
        characters.Add(info);
        var bar = Add<HealthBar>();
        bar.SetDetail(info);
        healthBars.Add(bar);
        Console.WriteLine("health bar: " + Seen(bar));
        return info;
    }

    public void AddAI() => gameController.Info_AI.Add(AddCharacter(characterDB.getRandomInfo));

    /// <summary>One kill with the killer's weapon; the victim drops its own weapon and ammo where it stands.</summary>
    public void Kill(int killer, int victim)
    {
        characterDB.ShowKill(characters[killer], characters[victim], Weapons[killer % Weapons.Length]);
        Console.WriteLine("kill feed: " + Seen(Get(gameController.gameplayUI, "pvpKilled")));
        Print(characterDB.GetPickUpItem(new Vector3(10 * victim, 0, 5), new List<InventoryType> { Weapons[victim % Weapons.Length], InventoryType.Ammo }));
    }

    /// <summary>Starts GameEnd and runs frames until the game is paused; returns each new label of Continue.</summary>
    public List<string> End(bool pressContinue = false)
    {
        Engine.Send(gameEnd, "Start");
        var label = gameEnd.Continue.GetComponentInChildren<Text>();
        var labels = new List<string>();
        for (int frame = 1; frame < 100 && Time.timeScale > 0; frame++)
        {
            Engine.Frame(Step);
            if (label.text != labels.LastOrDefault()) labels.Add(label.text);
            if (frame == 1 && pressContinue) gameEnd.Continue.onClick.Invoke();
        }
        return labels;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        var kills = args.Where(a => a.Contains(':')).Select(a => a.Split(':').Select(int.Parse).ToArray()).ToList();
        if (kills.Count == 0) kills = new List<int[]> { new[] { 0, 1 }, new[] { 2, 3 }, new[] { 0, 2 } };
        var s = Scene.Build();
        while (s.characters.Count <= kills.Max(k => k.Max())) s.AddAI();
        Scene.Print(s.characterDB.GetPickUpItem(new Vector3(1, 0, 1)));
        foreach (var k in kills) s.Kill(k[0], k[1]);
        var labels = s.End(args.Contains("Continue"));
        Console.WriteLine("summary: " + Scene.Seen(Scene.Get(s.gameEnd, "summary")));
        foreach (var label in labels) Console.WriteLine("Continue: " + label);
        foreach (var row in s.rows.Where(r => r.gameObject.activeSelf)) Console.WriteLine("row: " + Scene.Seen(row));
        Console.WriteLine($"Cash {s.generic.Cash}, Xp {s.generic.Xp}, BattleMission {s.generic.gameData.BattleMission}");
        Console.WriteLine("ad events: " + string.Join(", ", s.ads.told));
        Console.WriteLine("leaderboard score: " + s.leaderBoard.score);
        foreach (var button in args.Where(a => a is "Home" or "Replay" or "LeaderBoard"))
        {
            ((Button)typeof(GameEnd).GetField(button).GetValue(s.gameEnd)).onClick.Invoke();
            Console.WriteLine($"{button}: scene {s.ads.scene}, timeScale {Time.timeScale}, leaderboard shown {s.leaderBoard.shown}");
        }
    }
}
