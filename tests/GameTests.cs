/*
 * Plays short matches through Scene and checks what GameEnd, CharacterDB, GameplayUI and HealthBar
 * put on screen and tell the services. Match builds a fresh scene, adds AIs after the player and
 * applies kills in pairs; many tests then call Scene.End to run GameEnd's countdown until the
 * pause, and read Text and Image fields back with Scene.Seen. Tests cannot overlap, because each
 * Scene.Build resets the shared clock and coroutine list.
 */
using System.Collections.Generic;
using System.Linq;
using Belderix;
using Belderix.BattleRoyal;
using Belderix.Enum;
using Belderix.Inventory;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // The player and that many AIs, then each killer, victim pair.
    static Scene Match(int ais, params int[] kills)
    {
        var s = Scene.Build();
        for (int i = 0; i < ais; i++) s.AddAI();
        // Kills come as killer, victim pairs, so an odd count makes kills[i + 1] run past the end.
        for (int i = 0; i < kills.Length; i += 2) s.Kill(kills[i], kills[i + 1]);
        return s;
    }

    /// <summary>
    /// Expected Seen text of one table row: flag, name, kills, rank, score, status, then name and
    /// rank again.
    /// </summary>
    static string Row(CharacterDB.Info c, string kill, string rank, string score, string status) =>
        $"{c.flag.name} | {c.name} | {kill} | {rank} | {score} | {status} | {c.name} | # {rank}";

    /// <summary>
    /// In the third case AIs 1 and 2 have one kill each and the player none, so the player ranks
    /// third of three.
    /// </summary>
    [Theory]
    [InlineData(1, new[] { 0, 1 }, 1, "YOU ARE THE", "CHAMPION", "GameComplete")]
    [InlineData(1, new[] { 1, 0 }, 2, "YOU HAVE BEEN", "ELIMINATED", "GameFail")]
    [InlineData(2, new[] { 1, 0, 2, 1 }, 3, "YOU HAVE BEEN", "ELIMINATED", "GameFail")]
    public void SummaryShowsRankAndRewardsOnlyTheTopTwo(int ais, int[] kills, int rank, string title, string tag, string outcome)
    {
        var s = Match(ais, kills);
        Engine.Send(s.gameEnd, "Start");
        Assert.Equal($"flag Red | Player | {tag} | #0{rank} | {title}", Scene.Seen(Scene.Get(s.gameEnd, "summary")));
        // Ads hear the outcome, then End, then the rank, in that order.
        Assert.Equal(new[] { outcome, "End", "Rank " + rank }, s.ads.told);
        Assert.Equal(s.characters[0].Kill, s.leaderBoard.score);
        // Only ranks 1 and 2 earn BattleMission 1 and the selected mission's 500 cash and 120 xp;
        // rank 3 earns nothing.
        Assert.Equal(rank < 3 ? (1, 500, 120) : (0, 0, 0), (s.generic.gameData.BattleMission, s.generic.Cash, s.generic.Xp));
    }

    [Fact]
    public void CountdownOpensTheTableInKillOrderAndPauses()
    {
        // AI 1 kills AIs 2 and 3, the player kills AI 1: kills are 2, 1, 0, and the expected
        // scores fit 100 plus 50 per kill.
        var s = Match(3, 1, 2, 1, 3, 0, 1);
        // End records each distinct label, so the countdown shows 2, 1, 0 before the table opens.
        Assert.Equal(new[] { "CONTINUE.. 2", "CONTINUE.. 1", "CONTINUE.. 0", "CONTINUE" }, s.End());
        Assert.Equal(0, Time.timeScale);
        Assert.False(((GameObject)Scene.Get(s.gameEnd, "endSummary")).activeSelf);
        Assert.True(((GameObject)Scene.Get(s.gameEnd, "endDetail")).activeSelf);
        var c = s.characters;
        Assert.Equal(new[] { Row(c[1], "02", "01", "200", "DEAD"), Row(c[0], "01", "02", "150", "ALIVE"), Row(c[2], "00", "03", "100", "DEAD") },
            s.rows.Select(Scene.Seen));
        // The rows end at the positions Build gave them, one every 100 units down.
        Assert.Equal(new[] { 0f, -100, -200 }, s.rows.Select(r => r.GetComponent<RectTransform>().anchoredPosition.y));
    }

    [Fact]
    public void PlayerRankedBelowTheRowsTakesTheLastRow()
    {
        // Each AI kills once and the player never, so the player is fourth; with three rows, the
        // last row shows the player as 04 in place of AI 3.
        var s = Match(3, 1, 2, 2, 3, 3, 1);
        s.End();
        Assert.Equal(Row(s.characters[2], "01", "02", "150", "DEAD"), Scene.Seen(s.rows[1]));
        Assert.Equal(Row(s.characters[0], "00", "04", "100", "ALIVE"), Scene.Seen(s.rows[2]));
    }

    [Fact]
    public void ContinueOpensTheTableAtTheNextFrameOnce()
    {
        var s = Match(1, 0, 1);
        // Pressing Continue on the first frame skips the rest of the countdown.
        Assert.Equal(new[] { "CONTINUE.. 2", "CONTINUE" }, s.End(pressContinue: true));
        s.gameEnd.Continue.onClick.Invoke();
        // With timeScale 0 the clock stands still, so a second press changes nothing.
        Engine.Frame(Scene.Step);
        Assert.Equal((0f, "CONTINUE"), (Time.timeScale, s.gameEnd.Continue.GetComponent<Text>().text));
    }

    [Fact]
    public void MatchWithFewerCharactersThanRowsShowsOneRowEach()
    {
        var s = Match(1, 0, 1);
        s.End();
        Assert.Equal(new[] { Row(s.characters[0], "01", "01", "150", "ALIVE"), Row(s.characters[1], "00", "02", "100", "DEAD") },
            s.rows.Where(r => r.gameObject.activeSelf).Select(Scene.Seen));
        // The unused row keeps its null texts and sprites, which Seen drops, leaving an empty
        // string.
        Assert.Equal("", Scene.Seen(s.rows[2]));
    }

    [Theory]
    [InlineData("Home", "MainMenu", "HomeButton")]
    [InlineData("Replay", "Gameplay", "ReplayButton")]
    public void HomeAndReplayResumeAndLoadTheirScene(string button, string scene, string told)
    {
        var s = Match(1, 0, 1);
        s.End();
        ((Button)typeof(GameEnd).GetField(button).GetValue(s.gameEnd)).onClick.Invoke();
        // Both buttons restore timeScale 1, tell the ads service, load their scene and hide
        // GameEnd.
        Assert.Equal((1f, scene, told, false), (Time.timeScale, s.ads.scene, s.ads.told.Last(), s.gameEnd.gameObject.activeSelf));
    }

    [Fact]
    public void HomeWithoutAdServiceChangesNothing()
    {
        // Build clears AdsManager.Instance first, so no object from an earlier test answers.
        var s = Scene.Build(adService: false);
        s.AddAI();
        s.End();
        s.gameEnd.Home.onClick.Invoke();
        Assert.Equal((0f, true), (Time.timeScale, s.gameEnd.gameObject.activeSelf));
    }

    [Fact]
    public void StartSentTwiceRunsEachHandlerOnce()
    {
        var s = Match(1, 0, 1);
        // End sends Start again, yet the single HomeButton event shows the handlers were added
        // once.
        Engine.Send(s.gameEnd, "Start");
        s.End();
        s.gameEnd.Home.onClick.Invoke();
        Assert.Single(s.ads.told, "HomeButton");
    }

    [Fact]
    public void LeaderboardButtonShowsTheBoardAndStaysHidden()
    {
        var s = Match(1, 0, 1);
        s.End();
        s.gameEnd.LeaderBoard.onClick.Invoke();
        Assert.True(s.leaderBoard.shown);
        Assert.False(s.gameEnd.LeaderBoard.gameObject.activeSelf);
    }

    [Fact]
    public void KillFeedShowsKillerWeaponAndVictim()
    {
        var s = Match(2);
        var (killer, victim) = (s.characters[1], s.characters[2]);
        s.characterDB.ShowKill(killer, victim, InventoryType.Sniper);
        // The killer gains one kill and stays alive; the victim is marked dead with its kills
        // unchanged.
        Assert.Equal((1, false, 0, true), (killer.Kill, killer.IsDied, victim.Kill, victim.IsDied));
        // The weapon icon is the Sprite Build named after the inventory type.
        Assert.Equal($"{killer.name} | {victim.name} | {killer.flag.name} | {victim.flag.name} | icon Sniper",
            Scene.Seen(Scene.Get(s.gameController.gameplayUI, "pvpKilled")));
    }

    [Fact]
    public void NewCharactersHaveUnusedNamesListedFlagsAndNoKills()
    {
        var s = Scene.Build();
        var infos = Enumerable.Range(0, 20).Select(_ => s.characterDB.getRandomInfo).ToList();
        // Twenty draws from a fresh scene must give twenty different names.
        Assert.Equal(20, infos.Select(i => i.name).Distinct().Count());
        Assert.All(infos, i => Assert.Equal((true, 0), (s.flags.Contains(i.flag), i.Kill)));
    }

    [Fact]
    public void PickupsAreNewCopiesOfThePrefabAtTheirPlace()
    {
        var s = Scene.Build();
        var prefab = (PickUpItem)Scene.Get(s.characterDB, "pickUpItemPrefab");
        var items = new List<InventoryType> { InventoryType.Rifle };
        var empty = s.characterDB.GetPickUpItem(new Vector3(1, 2, 3));
        var full = s.characterDB.GetPickUpItem(new Vector3(4, 5, 6), items);
        Assert.Equal((new Vector3(1, 2, 3), null), (empty.transform.position, empty.items));
        Assert.Equal((new Vector3(4, 5, 6), items, PickUpItem.ModelType.None), (full.transform.position, full.items, full.modelType));
        Assert.NotSame(prefab, full);
        // The prefab itself keeps its zero position and null items after both copies are made.
        Assert.Equal((new Vector3(), null), (prefab.transform.position, prefab.items));
    }

    [Fact]
    public void HealthBarShowsNameAndFlag()
    {
        var s = Match(1);
        // healthBars[1] belongs to the only AI and shows its name, then its flag.
        Assert.Equal($"{s.characters[1].name} | {s.characters[1].flag.name}", Scene.Seen(s.healthBars[1]));
    }
}
