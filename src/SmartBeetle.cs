/*
 * A beetle that moves in eased hops. Move fetches a first target and picks one of four easing
 * curves. Each frame then advances a timer and eases toward the target, and within 0.05 units it
 * asks the path for the next target and restarts the timer. Animation speed follows the distance
 * moved in each frame.
 */
using UnityEngine;

public class SmartBeetle : Beetle
{
    float lerpTime = 10;
    float currentLerpTime = 0;
    int easeID = 0;

    Vector3 lastPosition = Vector3.zero;
    float animationMultiplier = 60;

    void Start()
    {

    }

    public override void Move(float speed, BasePath path, GameController gameController)
    {
        moveSpeed = speed;
        movePath = path;
        this.gameController = gameController;
        animator.speed = 0;
        // Calling the path with speed 0 makes it record the current position as its start before
        // any movement happens.
        movePosition = movePath.getNextPosition(0, transform.position);
        easeID = UnityEngine.Random.Range(0, 4);
        canMove = true;
    }

    void Update()
    {
        if (!canMove || gameController.isPaused()) return;
        
        MoveToPosition();
        RotateToDirection();
        CheckCakeEaten();
        CheckOutOfScreen();
    }

    public override void MoveToPosition()
    {
        currentLerpTime += Time.deltaTime;
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }

        // perc runs from 0 to 1 over lerpTime seconds, and each Lerp starts from the position
        // already moved, so the approach is faster than the curve alone.
        float perc = currentLerpTime / lerpTime;
        perc = getEaseFunction(easeID, perc);


        if (Vector3.Distance(transform.position, movePosition) >= 0.05f)
        {
            transform.position = Vector3.Lerp(transform.position, movePosition,perc);
        }
        else
        {
            movePosition = movePath.getNextPosition(moveSpeed, transform.position);
            currentLerpTime = 0;
        }

        //Animation
        animator.speed = (transform.position - lastPosition).magnitude * animationMultiplier;
        lastPosition = transform.position;
    }

    float getEaseFunction(int id, float value)
    {
        switch (id)
        {
            case 0:
                {
                    return 1 - Mathf.Cos(value * Mathf.PI * 0.5f);
                }
            case 1:
                {
                    return Mathf.Sin(value * Mathf.PI * 0.5f);
                }
            case 2:
                {
                    return value * value;
                }
            case 3:
                {
                    return value * value * (3.0f - 2.0f * value);
                }
        }
        // Any id outside 0 to 3 gives 1, a full jump to the target.
        return 1;
    }
}
