using UnityEngine;

public class GameSceneConfig : MonoBehaviour
{
	public static bool isArrowVisible;
	public bool IsArrowVisible = true;
	// stand for speed
	public static float theBgVerticalSpeed = -0.015f;

    // Use this for initialization
    void Start()
    {
		// Copies the inspector value into the static that other scripts read.
		isArrowVisible = IsArrowVisible;
    }
}
