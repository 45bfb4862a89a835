/*
 * A beetle variant that never checks the cake, so it costs no life. It plays its animation at
 * normal speed and lowers the controller's hornet count when it is smashed or falls below the
 * screen.
 */
using UnityEngine;

public class Hornet : Beetle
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
        CheckOutOfScreen();
    }

    public override void CheckOutOfScreen()
    {
        if (transform.position.y < (gameController.viewBounds.bottom - 2))
        {
            canMove = false;
            gameController.DecreaseHornetsCount();
            GameObject.Destroy(gameObject);
        }
    }

    public override void Smash(int sortingOrder)
    {
        gameController.DecreaseHornetsCount();
        base.Smash(sortingOrder);
    }
}
