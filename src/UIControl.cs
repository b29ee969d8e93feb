using UnityEngine;

/// <summary>
/// Holds the bottom and top Player, each expected to carry a Shooter.
/// </summary>
public class UIControl : MonoBehaviour
{
    /// <summary>
    /// 掛上Player & Shooter，需控制角色移動，發射子彈
    /// </summary>
    public Player pdown;
    /// <summary>
    /// 掛上Player & Shooter
    /// </summary>
    public Player ptop;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
