/*
 * Holds one shared health value for a tug-of-war between the two players. It starts at hpUnit;
 * hits on the lower player lower it and hits on the upper player raise it. Reaching 0 makes the
 * upper player the winner, and reaching 2 * hpUnit makes the lower player the winner. The state is
 * static, so Bullet can call DownHit and TopHit without a reference, and Awake resets it on every
 * scene load. Update draws the value as the width of both bars; once a winner is set, it shows
 * that winner's banner and reloads scene 0 after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HP : MonoBehaviour
{
    /// <summary>
    /// Starting health; 0 and 2 * hpUnit are the two win thresholds.
    /// </summary>
    static readonly int hpUnit = 10;

    public Transform topHp;
    public Transform downHp;
    public GameObject uiDownWin;

    public GameObject uiTopWin;

    public static float hpwidth;
    private Vector3 saveScale = new Vector3();

    static float currentHP = hpUnit;
    float scale = 0;

    static bool isDownWin = false;

    static bool isTopWin = false;

    public static bool isGameStart = false;

    public static bool isGameOver = false;

    private static GameObject mDownWin;

    public Animator ready;

    private static GameObject mTopWin;

    private void Awake()
    {
        hpwidth = downHp.localScale.x;//初始血量為10
        currentHP = hpUnit;
        isDownWin = false;
        isTopWin = false;
        isGameStart = false;
        isGameOver = false;

        mDownWin = uiDownWin;
        mTopWin = uiTopWin;
        saveScale.y = downHp.localScale.y;
        saveScale.z = downHp.localScale.z;

        // Width per health point. A bar 5 wide gives 0.5, so 10 points draw it at its starting
        // width and 20 points draw it at double that width.
        scale = hpwidth / hpUnit;//每加一血量x差異值
    }

    private void Start()
    {
        StartCoroutine(GameReadyStart());
    }

    private void Update()
    {
        if (isGameOver)
        {
            if (isDownWin)
            {
                mDownWin.SetActive(true);
                // Clearing both win flags here, together with GameRestart clearing isGameOver,
                // keeps this branch from starting the restart again on the next frame.
                isDownWin = false;
                isTopWin = false;
                StartCoroutine(GameRestart());
            }
            else if (isTopWin)
            {
                mTopWin.SetActive(true);
                isDownWin = false;
                isTopWin = false;
                StartCoroutine(GameRestart());
            }
        }
        // Both bars get the same scale because they show the single shared value.
        saveScale.x = scale * currentHP;
        topHp.localScale = saveScale;
        downHp.localScale = saveScale;
    }

    public static void DownHit(int hp)
    {
        // The guard stops a hit after the top win from running the win code again. The value can
        // still end below 0: 1 minus a Power of 3 gives -2.
        if (currentHP > 0)
        {
            currentHP -= hp;
            if (currentHP <= 0)
            {
                Debug.Log("Top win");
                isTopWin = true;
                isGameOver = true;
                isGameStart = false;
                mTopWin.SetActive(true);
            }
        }
    }

    public static void TopHit(int hp)
    {
        // Mirror of DownHit, capped at 2 * hpUnit instead of 0.
        if (currentHP < 2 * hpUnit)
        {
            currentHP += hp;
            if (currentHP >= 2 * hpUnit)
            {
                Debug.Log("Down win");
                isDownWin = true;
                isGameOver = true;
                isGameStart = false;
                mDownWin.SetActive(true);
            }
        }
    }

    private IEnumerator GameReadyStart()
    {
        yield return new WaitForSeconds(1);
        saveScale.y = downHp.localScale.y;
        saveScale.z = downHp.localScale.z;
        mTopWin.SetActive(false);
        mDownWin.SetActive(false);
        // Hides both win banners and triggers the ready animation. Moving and shooting stay
        // blocked until isGameStart turns true 1.5 seconds later.
        ready.SetTrigger("start");

        yield return new WaitForSeconds(1.5f);
        isGameStart = true;
    }

    private IEnumerator GameRestart()
    {
        isGameOver = false;
        yield return new WaitForSeconds(3);
        // Loads build index 0, which runs Awake again and so resets all the static state.
        SceneManager.LoadScene(0);
    }
}
