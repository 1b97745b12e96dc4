/*
 * Plays a one-shot game-over sprite animation. Awake caches the sprite and its animation, Start
 * hides both and sets them to play once at 22 frames per second, and gameOverAnim shows the sprite
 * and starts it.
 */
using UnityEngine;

public class GameOverAnimation : MonoBehaviour 
{
    UISprite gameOverUISprite;
    public UISpriteAnimation gameOverUIAnimation;

	// Use this for initialization
    void Awake() {
        gameOverUISprite = GameObject.Find("GameOverAnimation").GetComponent<UISprite>();
        gameOverUIAnimation = gameOverUISprite.GetComponent<UISpriteAnimation>();
    }

	void Start () 
    {
        gameOverUISprite.enabled = false;
        gameOverUISprite.spriteName = "ef_gameover_001";

        gameOverUIAnimation.enabled = false;
        gameOverUIAnimation.framesPerSecond = 22;
        gameOverUIAnimation.namePrefix = "ef_gameover_0";
        gameOverUIAnimation.loop = false;
	}

    /// <summary>
    /// Call this after Start has run, because Start disables both components again.
    /// </summary>
    public void gameOverAnim()
    {
        gameOverUISprite.enabled = true;
        gameOverUIAnimation.enabled = true;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
