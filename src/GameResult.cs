using System;
using UnityEngine;

/// <summary>
/// One player's score; registers itself with GameManagerA, which gives it its ID and the event to
/// run after a score.
/// </summary>
public class GameResult : MonoBehaviour
{
    public int ID;

    public int score;

    public Action<int> event_gainScore;

    private void Start()
    {
        GameManagerA.Instance.PlayerRegister(this);
    }

    /// <summary>
    /// Colour of the SpriteRenderer on this object.
    /// </summary>
    public Color GetColor()
    {
        return GetComponent<SpriteRenderer>().color;
    }

    /// <summary>
    /// Wired by the scene to whatever scores.
    /// </summary>
    public void GainScore()
    {
        score++;
        event_gainScore(ID);
    }
}
