/*
 * Holds the global force multiplier that particles read every frame, and scales Unity's time
 * scale.
 */
using UnityEngine;
using TMPro;

public class gameProperties : MonoBehaviour
{
    public TextMeshProUGUI forceText;
    public TextMeshProUGUI timeText;
    public float globalForce = 1;
    public float timeScale = 1;

    public void EditSpeed(float multiplier)
    {
        globalForce *= multiplier;
        forceText.text = "FORCE: " + globalForce.ToString();
    }

    public void EditTimeScale(float multiplier)
    {
        // The result is clamped to 1..64. From 1 with multiplier 0.5 it stays 1, and 32 times 4
        // gives 64.
        Time.timeScale = Mathf.Clamp(Time.timeScale * multiplier, 1, 64);
        timeScale = Time.timeScale;
        timeText.text = "TIME SCALE: " + timeScale.ToString();
    }
}
