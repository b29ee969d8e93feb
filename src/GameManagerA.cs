/*
 * Keeps score for players that register themselves as GameResult objects, and shows each score in
 * its own UI Text. Awake stores the instance and hides every score text, and Start gathers the
 * SpriteRenderer of every FireObject in the scene. Registration wires the player's scoring
 * callback to PlayerGainScore, which refreshes that player's text and ends the game once the score
 * reaches WinScore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerA : MonoBehaviour
{
    #region Singleton
    private static GameManagerA instance = null;
    public static GameManagerA Instance { get { return instance; } }

    private void Awake()
    {
        // Each Awake overwrites the reference, so the last GameManagerA to wake becomes Instance.
        instance = this;
        foreach (Text item in playerScores)
        {
            item.enabled = false;
        }
    }
    #endregion

    [Header("=====簡單決策區=====")]

    /// <summary>
    /// 勾選的話GM就會改變FO的顏色，
    /// 但是無法改變子彈
    /// </summary>
    [Header("決定GM會不會改變場景物件的顏色")]
    [SerializeField] private bool ColorChanger;

    /// <summary>
    /// 手動設定FO的顏色，<color>0 = Red,1 = Blue,2 = Green,3 = Magenta</color>
    /// </summary>
    [SerializeField] private int myColorID;

    /// <summary>
    /// 獲勝所需分數
    /// </summary>
    [Header("決定分數達多少時完成遊戲")]
    public int WinScore = 10;


    [Header("===以下為必填欄位===")]

    /// <summary>
    /// 專案的得分介面
    /// </summary>
    public List<Text> playerScores = new List<Text>();

    /// <summary>
    /// 螢幕邊界
    /// </summary>
    public Transform[] screenEdge = new Transform[2];


    [Header("===以下為Debug用===")]

    /// <summary>
    /// 已註冊的玩家
    /// </summary>
    [SerializeField] private List<GameResult> players = new List<GameResult>();

    /// <summary>
    /// 以FO來簡化處理所有的場景物件的顏色
    /// </summary>
    [SerializeField] private List<SpriteRenderer> fireObjects = new List<SpriteRenderer>();

    void Start()
    {
        FireObject[] children = FindObjectsOfType<FireObject>();
        foreach (var item in children)
        {
            fireObjects.Add(item.GetComponent<SpriteRenderer>());
        }
    }

    public void PlayerRegister(GameResult player)
    {
        player.event_gainScore = this.PlayerGainScore; //CN 得分後執行事件
        // The ID is the list position at registration, so the first player gets 0. It also indexes
        // playerScores, which therefore needs at least as many Texts as there are registered
        // players.
        player.ID = players.Count; //CN 利用getdata來知道ID(array有餘則自動增加)
        players.Add(player);
    }

    private void PlayerGainScore(int id)
    {
        // A score text stays hidden until its player first scores.
        playerScores[id].enabled = true;
        playerScores[id].color = players[id].GetColor();
        playerScores[id].text = $"Player {id} : {players[id].score}";

        //判斷得分後的分數，作結語
        if (players[id].score >= WinScore)
        {
            // This check runs on every score, so each score at or above WinScore calls GameOver
            // again.
            GameOver(id);
        }
    }

    private void GameOver(int winnerID)
    {
        // Reactivates every registered player's object before logging the winner.
        foreach (var item in players)
        {
            item.gameObject.SetActive(true);
        }

        Debug.Log($"Player {winnerID} : Win");
    }
}
