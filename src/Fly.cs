/*
 * A beetle variant that plays its animation at normal speed, whatever its movement speed. It also
 * lowers the controller's fly count when it is smashed or falls off the screen.
 */
using UnityEngine;

public class Fly : Beetle
{
    void Start()
    {

    }

    public override void Move(float speed, BasePath path, GameController gameController)
    {
        base.Move(speed, path, gameController);
        animator.speed = 1;
    }

    void Update()
    {
        if (!canMove || gameController.isPaused()) return;

        MoveToPosition();
        RotateToDirection();
        CheckCakeEaten();
        CheckOutOfScreen();
    }

    public override void CheckOutOfScreen()
    {
        if (transform.position.y < gameController.viewBounds.bottom - 2)
        {
            canMove = false;
            gameController.DecreaseInsectsCount();
            gameController.DecreaseFliesCount();
            GameObject.Destroy(gameObject);
        }
    }

    public override void Smash(int sortingOrder)
    {
        // The fly count drops before base.Smash disables the collider and awards the score.
        gameController.DecreaseFliesCount();
        base.Smash(sortingOrder);
    }
}
