/*
 * Runs the end-of-match screen for battle royal mode. Start wires the buttons, shows the summary
 * panel and starts a two-second countdown on the Continue button. SetSummary works out the
 * player's kill rank, fills the top bar, and reports the result to ads, the leaderboard and
 * rewards. When the countdown runs out, or Continue cuts it short, SetEndDetail swaps to the
 * detail panel, drops in one row per AI entry and then freezes the game through Time.timeScale.
 * Home and Replay set the time scale back to 1 before loading their scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Belderix.BattleRoyal
{
    public class GameEnd : MonoBehaviour
    {
        [Header(".............Summary.......")]
        [SerializeField] GameObject endSummary;
        [SerializeField] Summary summary;

        private CharacterDB.Info playerInfo;
        
        [Header(".............DETAIL.......")]
        [SerializeField] GameObject endDetail;

        [SerializeField] List<GameEndPlayer> players;

        [Header("Buttons")]
        [Space]
        public Button Continue;
        public Button LeaderBoard;
        public Button Home;
        public Button Replay;

        /// <summary>
        /// When true, Start returns at once, so the buttons are wired and the countdown started
        /// only once.
        /// </summary>
        [SerializeField] bool IsDone;
        /// <summary>
        /// tempTime is the moment the countdown counts from; currentTime is the seconds elapsed
        /// since then, refreshed on each IsTimeEnd read.
        /// </summary>
        float tempTime, currentTime;
        Text timerText;
        int playerRank = 1;
        /// <summary>
        /// Countdown length in seconds, used both by IsTimeEnd and by the Continue button's skip.
        /// </summary>
        float endTime = 2f;

        [System.Serializable]
        public class Summary
        {            
            [Header("TopBar")]
            [Space]
            public Image Flag;
            public Text Name, Tag, Rank, MaxNo, Title;
        }

        void SetSummary()
        {
            GameController.Instance.IsAlertEnemy = false;
            playerInfo = Generic.Instance.gameData.playerInfo;
            GameController.Instance.Info = playerInfo;
            // Called before the rank lookup below; SetEndDetail later numbers its rows by their
            // position in the AI list.
            GameController.Instance.SortListByKill();
            summary.Flag.sprite = playerInfo.flag;
            summary.Name.text = playerInfo.name;
            playerRank = GameController.Instance.GetRankByKill(playerInfo.name);
            summary.Tag.text = playerRank == 1 ? "CHAMPION" : "ELIMINATED" ;
            summary.Title.text = playerRank == 1 ? "YOU ARE THE" : "YOU HAVE BEEN";
            // The rank is zero-padded to two digits, so rank 7 shows "#07" and rank 12 shows
            // "#12".
            summary.Rank.text = "#" + playerRank.ToString("00");
            if(playerRank == 1) AdsManager.Instance.OnGameComplete();
            else AdsManager.Instance.OnGameFail();
            AdsManager.Instance.SetBattleRoyalEvent("End");
            AdsManager.Instance.SetEventBattleRoyalRank(playerRank);
            if (LeaderBoardManager.Instance) LeaderBoardManager.Instance.PostScore(playerInfo.Kill, "YOUR_LEADERBOARD_ID");
            // Only ranks 1 and 2 earn the selected mission's cash and xp; rank 3 and below get
            // nothing here.
            if (playerRank < 3) 
            {
                Generic.Instance.gameData.BattleMission = 1;
                Generic.Instance.Cash = Generic.Instance.gameData.SelectedMission.Cash;
                Generic.Instance.Xp = Generic.Instance.gameData.SelectedMission.Xp;
            }
        }

        IEnumerator SetEndDetail()
        {
            endSummary.SetActive(false);
            endDetail.SetActive(true);

            for (int i = 0; i < players.Count; i++)
            {
                // Row slots past the end of the AI list are left as they are.
                if (i < GameController.Instance.Info_AI.Count)
                {
                    CharacterDB.Info tempInfo = GameController.Instance.Info_AI[i];
                    // The rank is the list position plus one, and the score is 100 plus 50 per
                    // kill, so 3 kills give 250.
                    GameEndPlayer.Detail tempDetail = new GameEndPlayer.Detail()
                    {
                        flag = tempInfo.flag,
                        name = tempInfo.name,
                        kill = tempInfo.Kill,
                        rank = i+1,
                        score = (tempInfo.Kill * 50) + 100,
                        status = tempInfo.IsDied ? "DEAD" : "ALIVE"
                    };
                    players[i].ShowDetail(tempDetail);
                    var rectTrans = players[i].GetComponent<RectTransform>();
                    rectTrans.gameObject.SetActive(true);
                    // The row's laid-out position is saved, the row is moved up to y 500, and it
                    // is then tweened back so it drops into place. The 0.3 s wait matches the
                    // tween, so rows land one after another. WaitForSeconds runs on scaled time,
                    // which is why timeScale stays at 1 until every row is shown.
                    Vector3 final = rectTrans.anchoredPosition;
                    rectTrans.anchoredPosition = new Vector2(rectTrans.anchoredPosition.x, 500);
                    LeanTween.move(rectTrans, final, 0.3f).setEase(LeanTweenType.easeInOutBack);
                    yield return new WaitForSeconds(0.3f);
                }
            }
            // If the player's rank is past the last row, the last row is overwritten with the
            // player's own line. For example, with 10 rows and rank 14, the tenth row shows rank
            // 14.
            if (players.Count < playerRank)
            {
                GameEndPlayer.Detail tempDetail = new GameEndPlayer.Detail()
                {
                    flag = playerInfo.flag,
                    name = playerInfo.name,
                    kill = playerInfo.Kill,
                    rank = playerRank,
                    score = (playerInfo.Kill * 50) + 100,
                    status = playerInfo.IsDied ? "DEAD" : "ALIVE"
                };
                players[players.Count - 1].ShowDetail(tempDetail);
            }
            yield return null;
            // Freezes scaled time for the rest of the screen; Home and Replay set it back to 1.
            Time.timeScale = 0f;
            StopCoroutine("SetEndDetail");
        }

        void OnContinueButtonClick()
        {
            // Moves the start time back so the next IsTimeEnd read sees the full endTime elapsed
            // and ends the countdown at once. Once the countdown has finished, this has no visible
            // effect.
            tempTime = Time.time - endTime;
        }

        void OnLeaderboardButtonClick()
        {
            if (LeaderBoardManager.Instance)
            {
                LeaderBoardManager.Instance.ShowLeaderboardUI();
            }
        }

        void OnHomeButtonClick()
        {
            // Without an AdsManager the click does nothing, since the scene load goes through it.
            if (AdsManager.Instance)
            {
                // Restored before loading because SetEndDetail left time frozen.
                Time.timeScale = 1;
                AdsManager.Instance.OnHomeButton();
                AdsManager.Instance.LoadScene("MainMenu");
                gameObject.SetActive(false);
            }
        }

        void OnReplayButtonClick()
        {
            if (AdsManager.Instance)
            {
                Time.timeScale = 1;
                AdsManager.Instance.OnReplayButton();
                AdsManager.Instance.LoadScene("Gameplay");
                gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            if (IsDone) return;
            IsDone = true;
            Continue.onClick.AddListener(() => { OnContinueButtonClick(); });
            Home.onClick.AddListener(() => { OnHomeButtonClick(); });
            Replay.onClick.AddListener(() => { OnReplayButtonClick(); });
            LeaderBoard.onClick.AddListener(() => { OnLeaderboardButtonClick(); });
            // Hidden at start, so its listener only runs if the button is shown again.
            LeaderBoard.gameObject.SetActive(false);
            endSummary.SetActive(true);
            endDetail.SetActive(false);
            // SetEndDetail reads the playerRank and playerInfo set by SetSummary; it only starts
            // after the countdown, by which time SetSummary has finished.
            StartCoroutine(Counter());
            SetSummary();
        }

        IEnumerator Counter()
        {            
            tempTime = Time.time;
            currentTime = 0;
            timerText = Continue.GetComponentInChildren<Text>();
            // Checks IsTimeEnd every frame, and each check also refreshes the countdown label.
            yield return new WaitUntil(() => IsTimeEnd);
            timerText.text = "CONTINUE";
            StartCoroutine(SetEndDetail());
            StopCoroutine("Counter");
        }

        /// <summary>
        /// Each read updates currentTime and the label as side effects. With endTime 2, at 0.6 s
        /// elapsed the label shows "CONTINUE.. 1" (1.4 rounded), at 1.6 s it shows "CONTINUE.. 0",
        /// and the property returns true from 2 s on.
        /// </summary>
        bool IsTimeEnd { 
            get
            {
                currentTime = Time.time - tempTime;
                timerText.text = "CONTINUE.. " + (endTime - currentTime).ToString("0");
                if (currentTime >= endTime)
                {                    
                    return true;
                }
                return false;
            } 
        }
    }
}
