// Stand-ins for the game's ad service (AdsManager) and leaderboard service (LeaderBoardManager):
// they keep what they were told, so that the example can print it.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public readonly List<string> told = new();
    public string scene;

    void Awake() => Instance = this;
    public void OnGameComplete() => told.Add("GameComplete");
    public void OnGameFail() => told.Add("GameFail");
    public void SetBattleRoyalEvent(string name) => told.Add(name);
    public void SetEventBattleRoyalRank(int rank) => told.Add("Rank " + rank);
    public void OnHomeButton() => told.Add("HomeButton");
    public void OnReplayButton() => told.Add("ReplayButton");
    public void LoadScene(string name) => scene = name;
}

public class LeaderBoardManager : MonoBehaviour
{
    public static LeaderBoardManager Instance;
    public int score;
    public bool shown;

    void Awake() => Instance = this;
    public void PostScore(int score, string leaderboardId) => this.score = score;
    public void ShowLeaderboardUI() => shown = true;
}
