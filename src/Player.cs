/*
 * Drives one of the two players from its own key bindings. It moves the player inside the box
 * between areaL (lower-left) and areaR (upper-right), and fires through its Shooter while ammo
 * lasts. Ammo lives in two static counters chosen by playerId, so every Player with the same ID
 * shares one counter; Control refills them through AddBullet. Nothing moves or fires until
 * HP.isGameStart is true.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum PlayerID
    {
        Blue,
        yellow
    }

    public enum ColorID
    {
        Blue,
        yellow
    }

    public PlayerID playerId;
    public SpriteRenderer cover;

    public Color
        playerColor;

    public float gethp;
    public Shooter shooter;
    public Transform areaL, areaR;
    public SpriteRenderer[] sprBulletCount;
    public KeyCode Up, Down, Left, Right, Shoot;
    
    /// <summary>
    /// This value is static, so changing it changes the ammo cap for both players.
    /// </summary>
    public static int limitBulletCount = 5;
    public static int currentBulletCountDown, currentBulletCountTop;
    public float bulletSpeed = 10;
    private float directFix;
    public float MoveSpeed = 5;

    private void Awake()
    {
        currentBulletCountDown = limitBulletCount;
        currentBulletCountTop = limitBulletCount;
        cover.color = playerColor;
        // An upright player gets 1, and one turned 180° gets -1. Because Translate moves along
        // local axes, that flip cancels the rotation, so Up still moves up on screen.
        directFix = Mathf.Cos(this.gameObject.transform.rotation.eulerAngles.z * Mathf.Deg2Rad);
    }

    private void Update()
    {
        // Shooting uses GetKeyDown, one shot per press; movement uses GetKey, a step on every
        // frame the key is held.
        if (Input.GetKeyDown(Shoot))
        {
            ControlShoot();
        }

        if (Input.GetKey(Up))
        {
            ControUp();
        }

        if (Input.GetKey(Down))
        {
            ControlDown();
        }

        if (Input.GetKey(Left))
        {
            ControlLeft();
        }

        if (Input.GetKey(Right))
        {
            ControlRight();
        }
    }

    public void ControlShoot()
    {
        if (HP.isGameStart)
        {
            switch (playerId)
            {
                case PlayerID.Blue:
                    if (currentBulletCountDown > 0)
                    {
                        // The sprite at the current count is hidden before the decrement, so with
                        // 5 bullets index 5 goes dark. sprBulletCount therefore needs
                        // limitBulletCount + 1 entries, with index 0 never touched.
                        sprBulletCount[currentBulletCountDown].enabled = false;
                        currentBulletCountDown--;
                        shooter.Shoot(bulletSpeed);
                        Debug.Log("Down子彈：" + currentBulletCountDown);
                    }
                    else
                    {
                        Debug.Log("Down子彈數量達上限");
                    }
                    break;

                case PlayerID.yellow:
                    if (currentBulletCountTop > 0)
                    {
                        sprBulletCount[currentBulletCountTop].enabled = false;
                        currentBulletCountTop--;
                        shooter.Shoot(bulletSpeed);
                        Debug.Log("Top子彈" + currentBulletCountTop);
                    }
                    else
                    {
                        Debug.Log("Top子彈數量達上限");
                    }
                    break;

                default:
                    break;
            }
        }
    }

    public void ControUp()
    {
        if (HP.isGameStart)
        {
            // Bounds are checked before the move, so a single frame's step can carry the player
            // slightly past the edge.
            if (this.gameObject.transform.position.y < areaR.position.y)
            {
                this.gameObject.transform.Translate(0, MoveSpeed * directFix * Time.deltaTime, 0);
            }
        }
    }

    public void ControlDown()
    {
        if (HP.isGameStart)
        {
            if (this.gameObject.transform.position.y > areaL.position.y)
            {
                this.gameObject.transform.Translate(0, -MoveSpeed * directFix * Time.deltaTime, 0);
            }
        }
    }

    public void ControlLeft()
    {
        if (HP.isGameStart)
        {
            if (this.gameObject.transform.position.x > areaL.position.x)
            {
                this.gameObject.transform.Translate(-MoveSpeed * directFix * Time.deltaTime, 0, 0);
            }
        }
    }

    public void ControlRight()
    {
        if (HP.isGameStart)
        {
            if (this.gameObject.transform.position.x < areaR.position.x)
            {
                this.gameObject.transform.Translate(MoveSpeed * directFix * Time.deltaTime, 0, 0);
            }
        }
    }

    public void AddBullet()
    {
        switch (playerId)
        {
            case PlayerID.Blue:
                if (currentBulletCountDown < limitBulletCount)
                {
                    currentBulletCountDown++;
                    // The count is incremented first and then shown, so going from 4 to 5 lights
                    // index 5, the same sprite ControlShoot hides first.
                    sprBulletCount[currentBulletCountDown].enabled = true;
                }
                break;

            case PlayerID.yellow:
                if (currentBulletCountTop < limitBulletCount)
                {
                    currentBulletCountTop++;
                    sprBulletCount[currentBulletCountTop].enabled = true;
                }
                break;
        }
    }
}
