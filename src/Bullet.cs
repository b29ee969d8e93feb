/*
 * Moves a fired bullet and decides what each hit does. Walls and "Fire" objects mirror its
 * heading, and "Fire" objects also hand it their colour ID. "Destroy" objects remove it, and a
 * player hit by the colour that can hurt it loses health through HP's static methods. Shooter sets
 * speed and the first velocity, and BulletReflect reuses that speed to rebuild the velocity after
 * every bounce.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private TrailRenderer trailColor;

    private Rigidbody2D rig;

    private Angle angle = new Angle();

    public Transform trail;

    public float speed;//子彈速度

    public Player.ColorID colorID;

    public Color
        downColorStart,
        downColorEnd,
        topColorStart,
        topColorEnd;

    public int Power = 1;

    private void Awake()
    {
        rig = gameObject.GetComponent<Rigidbody2D>();
        trailColor = gameObject.GetComponent<TrailRenderer>();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Wall")//與牆壁反彈
        {
            BulletReflect(col);
        }
        else if (col.gameObject.tag == "Fire")//與顏色反射區顏色反彈，達到多反彈效果，並改變顏色
        {
            BulletReflect(col);
            BulletChangeColor(col);
        }
        else if (col.gameObject.tag == "Destroy")//與顏色反射區後的手再碰到自己的話就刪除物件
        {
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "PlayerDown" && colorID == Player.ColorID.yellow)//子彈顏色與角色顏色不同則扣除角色血量
        {
            HP.DownHit(Power);
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "PlayerTop" && colorID == Player.ColorID.Blue)
        {
            HP.TopHit(Power);
            Destroy(gameObject);

        }
    }

    private void BulletReflect(Collision2D tar)//反彈計算
    {
        // Mirrors the heading about the surface's Z rotation, as new = 2 × surface − old. A
        // surface at 30° and a bullet at 10° give a new heading of 50°.
        rig.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 2 * tar.transform.rotation.eulerAngles.z - rig.transform.rotation.eulerAngles.z));
        // Velocity is rebuilt from the new angle and the stored speed, so the bullet keeps a
        // constant speed between bounces.
        rig.velocity = angle.RotationToVector(rig.transform.rotation.eulerAngles.z) * speed;
    }

    private void BulletChangeColor(Collision2D tar)//子彈顏色改變
    {
        FireObject fireObject = tar.gameObject.GetComponent<FireObject>();
        // The trail colours are picked from the colour ID held before this hit; the new ID is read
        // afterwards.
        switch (colorID)
        {
            case Player.ColorID.Blue:
                trailColor.startColor = downColorStart;
                trailColor.endColor = downColorEnd;
                break;

            case Player.ColorID.yellow:
                trailColor.startColor = topColorStart;
                trailColor.endColor = topColorEnd;
                break;

            default:
                break;
        }

        // The hit object must carry a FireObject; the "Fire" tag alone does not supply one.
        colorID = fireObject.color;
    }
}
