/*
 * Moves an insect along a square wave. It drops by speed until it has fallen a2 units, then slides
 * sideways to a1 from its start x, then drops again, alternating left and right.
 */
using UnityEngine;

public class SquarePath:BasePath
{
    /// <summary>
    /// The y at which the current drop ends; each sideways leg ends by setting it a2 below the
    /// current y.
    /// </summary>
    float nextY;
    bool directionChanged;
    /// <summary>
    /// Flipped at the start of every sideways leg, so the first leg goes left.
    /// </summary>
    bool moveLeft;

    public SquarePath(float leftBound, float rightBound, Vector3 startPoint) :
        base(leftBound, rightBound, startPoint) 
    {


    }

    public SquarePath(float leftBound, float rightBound, BasePath other) :
        base(leftBound, rightBound, other)
    { }

    public override Vector3 getNextPosition(float speed, Vector3 curentPosition)
    {
        if (!isInited)
        {
            startPosition = curentPosition;
            nextY = curentPosition.y - args.a2;
            isInited = true;
        }
        float x = curentPosition.x;
        float y = curentPosition.y;
        if (y > nextY && !directionChanged)
        {
            y -= speed;
        }
        else if (!directionChanged)
        {
            directionChanged = true;
            if (moveLeft)
            {
                moveLeft = false;
            }
            else
            {
                moveLeft = true;
            }
        }
        // With start x 0, a1 1.5 and speed 0.5, the call that begins the leg moves x to -0.5, the
        // next two reach -1.5, and the fourth call ends the leg.
        if (directionChanged && moveLeft && x > (startPosition.x - args.a1))
        {
            x -= speed;
        }
        else if (directionChanged && !moveLeft && x < (startPosition.x + args.a1))
        {
            x += speed;
        }
        else if (directionChanged && moveLeft && x <= (startPosition.x - args.a1))
        {
            nextY = y - args.a2;
            directionChanged = false;
        }
        else if (directionChanged && !moveLeft && x >= (startPosition.x + args.a1))
        {
            nextY = y - args.a2;
            directionChanged = false;
        }
        return new Vector3(x, y, 0);
    }

    public override Arguments getArgs()
    {
        // wave ranges from 1 to 2.5 and sets the drop per step; a1 is a random fraction of the
        // distance to the nearer bound.
        float wave = Random.Range(0.5f, 2.0f) + 0.5f;
        if ((rightBound - startPosition.x) > (startPosition.x - leftBound))
        {
            return new Arguments((startPosition.x - leftBound) * Random.value, wave);
        }
        else
        {
            return new Arguments((rightBound - startPosition.x) * Random.value, wave);
        }
    }
}
