using UnityEngine;

/// <summary>
/// The level's goal: it shows the level number, and the ball touching it completes the level.
/// </summary>
public class Flag : MonoBehaviour
{
    public LevelDisplay2D levelDisplay;

    public void setLevelDisplay(int id)
    {
        levelDisplay.setLevel(id);
    }

    public void setFont(Font font, Color color)
    {
        levelDisplay.setFont(font, color);
    }

    public void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("ball"))
        {
            GameManager.instance.levelCompleted();
        }
    }
}
