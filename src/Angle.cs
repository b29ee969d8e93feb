/*
 * Converts between 2D angles and direction vectors for Shooter and Bullet. RotationToVector takes
 * a Z rotation in degrees, while RotationToDirect takes its angle in radians.
 */
using UnityEngine;

public class Angle
{
    public float DirectToRotation(float x, float y)
    {
        //兩點之間角度 參數(方向向量01,+方向向量02)
        float angle = Vector2.Angle(new Vector2(-x, -y), new Vector2(0, y < 0 ? 1 : -1));

        if (x > 0)
        {
            angle *= -1;
        }

        if (y < 0)
        {
            angle = 180 - angle;
        }
        return angle;
    }

    public Vector2 RotationToDirect(float ang)
    {
        float x = Mathf.Cos(ang);
        float y = Mathf.Sin(ang);

        return new Vector2(x, y);
    }

    public Vector2 RotationToVector(float z)
    {
        // z = 0 gives (0, 1), straight up, and z = 90 gives (-1, 0): the local up axis turned
        // counterclockwise by z degrees.
        return new Vector2(-Mathf.Sin(z * Mathf.Deg2Rad), Mathf.Cos(z * Mathf.Deg2Rad));
    }
}
