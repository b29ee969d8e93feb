/*
 * Every half second, refills one bullet for each of the two players through AddBullet, and quits
 * the application when Escape is pressed.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
    public Player playerDown;

    public Player playerTop;

    private float saveTime;

    private float cdAddBullet = 0.5f;

    private void Start()
    {
        saveTime = Time.time;
    }

    private void Update()
    {
        if (Time.time - saveTime >= cdAddBullet)
        {
            // Resetting to the current time, rather than adding cdAddBullet, means a slow frame
            // pushes every later refill back.
            saveTime = Time.time;
            playerDown.AddBullet();
            playerTop.AddBullet();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
