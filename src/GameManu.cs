/*
 * Drives the in-game pause menu. Start sets each title sprite from the game type number, and
 * GameManager sends the progress text through SetProgress. ButtonClick locks after the first
 * press, plays the fade and title tweens for even ids or the black plane fade for odd ids, and
 * forwards the pressed sprite to GameManager, which acts on its name; the lock is not reset in
 * this class.
 */
using UnityEngine;

public class GameManu : MonoBehaviour
{
    public UISprite[] button = new UISprite[3];
    public UILabel progress;
    public UISprite[] titlePic;
    public UITweener[] title;
    public UITweener[] fadeout;
    public TweenAlpha blackplane;

    bool lockOpration = false;

    void Start()
    {
        foreach (UISprite spr in titlePic)
        {
            spr.spriteName = string.Format("Title{0}",(int)SickGame.gametype);
        }
    }

    void SetProgress(string str)
    {
        progress.text = str;
    }

    void ButtonClick(int id)
    {
        if (lockOpration) return;
        lockOpration = true;
        if (id % 2 == 0)
        {
            foreach (UITweener tweener in fadeout)
	        {
                tweener.duration = 0.2f;
                tweener.PlayReverse();
	        }
            foreach (var tweener in title)
            {
                tweener.PlayForward();
            }
        }
        else {
            this.blackplane.PlayForward();
        }
        GameManager gamemanager = FindObjectOfType(typeof(GameManager)) as GameManager;
        gamemanager.SendMessage("GameMenuClick",button[id]);
    }
}
