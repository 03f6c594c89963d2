/*
 * Shows a short-lived circle wherever the player taps or clicks, using a pool of prepared circle
 * objects held in the list. Update turns each new touch on Android or iOS, or a left mouse press
 * elsewhere, into a position measured from the screen centre. CheckCircle takes the first pooled
 * circle, places it there and starts ShowCircle. ShowCircle restarts the circle's tweens, waits
 * 0.35 seconds, hides it and returns it to the list. While the list is empty, further clicks show
 * nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClickCircle : MonoBehaviour {

    public UIRoot root;
    public Camera cam;

    public List<GameObject> circle;

    void Update()
    {
        if(Application.platform == RuntimePlatform.Android || 
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        CheckCircle(new Vector3(touch.position.x - Screen.width * 0.5f, touch.position.y - Screen.height * 0.5f, 0));
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                CheckCircle(new Vector3(Input.mousePosition.x - Screen.width * 0.5f, Input.mousePosition.y - Screen.height * 0.5f, 0));
            }
        }
    }

    private void CheckCircle(Vector3 pos)
    {
        lock (circle)
        {
            if (circle.Count == 0)
            {
                return;
            }
            // Converts pixels to UI units: x is scaled by manualHeight times aspect over the
            // width, y by manualHeight over the height. For example, at 1920x1080 with
            // manualHeight 720, pos.x 960 becomes 640.
            circle[0].transform.localPosition = new Vector3(pos.x / Screen.width * root.manualHeight * cam.aspect, pos.y / Screen.height * root.manualHeight, 0);
            StartCoroutine(ShowCircle(circle[0]));
            circle.RemoveAt(0);
        }
    }

    IEnumerator ShowCircle(GameObject c)
    {
        c.SetActive(true);
        UITweener[] tweeners = c.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].ResetToBeginning();
            tweeners[i].PlayForward();
        }
        yield return new WaitForSeconds(0.35f);
        c.SetActive(false);
        lock (circle)
        {
            circle.Add(c);
        }
    }
}
