/*
 * Spawns a bullet at this object's position and Z rotation, and launches it along that heading at
 * the given speed.
 */
using UnityEngine;

public class Shooter : MonoBehaviour
{
    Rigidbody2D insBullet;

    public Rigidbody2D preBullet;

    private Angle angle = new Angle();

    public void Shoot(float speed)//取得子彈速度
    {
        insBullet = MonoBehaviour.Instantiate(preBullet, transform.position, Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z));
        Bullet bullet = insBullet.GetComponent<Bullet>();//取得Bullet.CS
        // Bullet keeps this speed so it can rebuild its velocity after each bounce.
        bullet.speed = speed;//取得子彈速度傳給Bullet.CS
        insBullet.velocity = angle.RotationToVector(transform.rotation.eulerAngles.z) * speed;
    }
}
