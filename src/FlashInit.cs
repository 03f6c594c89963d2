/*
 * Widens the orthographic camera once at start if the screen is narrower than widthRate:hightRate,
 * then removes this component.
 */
using UnityEngine;

public class FlashInit : MonoBehaviour {

    public Camera cam;
    public int widthRate = 16;
    public int hightRate = 9;

    void Start()
    {
        float rate = (float)widthRate / (float)hightRate;
        float width = Screen.width;
        float height = Screen.height;
        float rateScreen = width / height;
        if (rate > rateScreen)
        {
            // For example, a 16:9 target on a 4:3 screen multiplies the size by about 1.33.
            cam.orthographicSize *= (rate / rateScreen);
        }
        Destroy(this);
    }
}
