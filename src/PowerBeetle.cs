/*
 * A beetle that takes several hits. Each Smash spends one life and plays the hit sound, and only
 * the hit that brings lives to zero swaps in smashClip and runs the normal smash, which awards the
 * score.
 */
using UnityEngine;


public class PowerBeetle : Beetle
{
    public int lives = 3;
    public AudioClip smashClip;

    void Start()
    {

    }

    void Update()
    {
        if (!canMove || gameController.isPaused()) return;
        
        MoveToPosition();
        RotateToDirection();
        CheckCakeEaten();
        CheckOutOfScreen();
    }

    public override void Smash(int sortingOrder)
    {
        --lives;
        if (lives <= 0)
        {
            GetComponent<AudioSource>().clip = smashClip;
            base.Smash(sortingOrder);
        }
        else
        {
            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
