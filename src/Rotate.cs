/*
 * Spins the object about Z by speed degrees on every frame, so its turning rate depends on the
 * frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public static WaitForSeconds wait0_1 = new WaitForSeconds(0.1f);
    public float speed = 1;

    void Start()
    {

    }

    void Update()
    {
        gameObject.transform.Rotate(0, 0, speed);
    }
}
