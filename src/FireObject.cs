using UnityEngine;

/// <summary>
/// Colour that a bullet takes after bouncing off this "Fire" object; MainFireObject sets it at
/// Start.
/// </summary>
public class FireObject : MonoBehaviour//主要是為了改變顏色
{
    //CN Color不同物件分辨用   
    public Player.ColorID color;
}
