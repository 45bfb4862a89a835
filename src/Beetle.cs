/*
 * Drives a falling insect once Move has supplied its speed, path and game controller. On each
 * unpaused frame it asks the path for a target and eases the transform toward it. It turns the
 * insect to face that target, costs the player one life when the insect first passes below the
 * cake, and removes the insect once it is below the screen. Smash plays the hit sound if sound is
 * on, disables the collider, starts the smashed animation, stops movement and awards reward
 * points.
 */
using UnityEngine;

public class Beetle : MonoBehaviour
{
    public Animator animator;
    public int reward = 1;

    protected float moveSpeed = 0.03f;
    protected BasePath movePath;
    protected bool hungry = true;
    protected const float smoothMoveTime = 30;
    protected const float smoothRotationTime = 20;
    protected Vector3 movePosition;
    protected bool canMove = false;
    protected GameController gameController;

    void Start()
    {

    }

    public virtual void Move(float speed, BasePath path, GameController gameController)
    {
        moveSpeed = speed;
        movePath = path;
        this.gameController = gameController;
        // Animation playback scales with movement speed; the default speed 0.03 gives 0.99.
        animator.speed = moveSpeed*33;
        canMove = true;
    }

    void Update()
    {

        // canMove stays false until Move sets gameController, and the && short-circuits, so a null
        // controller is never read.
        if (!canMove || gameController.isPaused()) return;

        MoveToPosition();
        RotateToDirection();
        CheckCakeEaten();
        CheckOutOfScreen();
    }

    public virtual void MoveToPosition()
    {
        movePosition = movePath.getNextPosition(moveSpeed, transform.position);
        // The factor is 30 times the frame time, so at 60 fps each frame closes half the remaining
        // gap; Vector3.Lerp clamps factors above 1, which snaps straight to the target on long
        // frames.
        transform.position = Vector3.Lerp(transform.position, movePosition, smoothMoveTime * Time.deltaTime);
    }

    public virtual void CheckOutOfScreen()
    {
        // Destruction waits until the insect is two world units below the bottom of the view.
        if (transform.position.y < gameController.viewBounds.bottom - 2)
        {
            canMove = false;
            gameController.DecreaseInsectsCount();
            GameObject.Destroy(gameObject);
        }
    }

    protected void RotateToDirection()
    {
        // A zero direction means the target is already reached, and rotation is skipped so the
        // insect keeps its heading instead of turning to angle 0.
        Vector3 dir = (movePosition - transform.position).normalized;
        if (dir != Vector3.zero)
        {
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), smoothRotationTime * Time.deltaTime);
        }
    }

    protected void CheckCakeEaten()
    {
        // The hungry flag limits each insect to costing at most one life.
        if (!hungry)
        {
            return;
        }
        if (transform.position.y < gameController.cakePosition.position.y)
        {
            hungry = false;
            gameController.DecreaseLife();
        }
    }

    public virtual void Smash(int sortingOrder)
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            GetComponent<AudioSource>().Play();
        }
        GetComponent<Collider2D>().enabled = false;
        GetComponentInChildren<SpriteRenderer>().sortingOrder = sortingOrder;
        animator.speed = 1;
        animator.SetTrigger("smashed");
        canMove = false;
        gameObject.tag = "Smashed";
        gameController.AddScore(reward);
    }

    public void DestroySelf()
    {
        animator.SetTrigger("hide");
        // The object stays for three seconds after the hide trigger before it is destroyed.
        GameObject.Destroy(gameObject, 3);
    }
}
