/*
 * Sets this object's Z rotation to a random angle within BiasAngle degrees of zero each time Doit
 * is called.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour
{
    [SerializeField]
    private Transform myTransform;

    [Header("隨機角度")]
    public float BiasAngle = 75;//角度

    public Transform Transform { get { //取得自身transform
            if(myTransform == null)
            {
                myTransform = GetComponent<Transform>();
            }
            return myTransform;
        } }

    void Start()
    {
    }

    //隨機角度計算
    public void Doit()
    {
        //浮動數轉為整數
        int offsetAngle = (int)(BiasAngle * 100);
        // Working in hundredths gives angles in steps of 0.01°. A BiasAngle of 75 becomes 7500,
        // and a drawn 1234 becomes 12.34°.
        float angle = (float)UnityEngine.Random.Range(offsetAngle, -offsetAngle) / 100;

        this.Transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

    }
}
