/*
 * Moves an insect down by speed on each call, with x following a triangle wave of y around its
 * first position.
 */
using UnityEngine;

public class TrianglePath:BasePath
{
    public TrianglePath(float leftBound, float rightBound, Vector3 startPoint) :
        base(leftBound, rightBound, startPoint)
    {
        
    }

    public TrianglePath(float leftBound, float rightBound, BasePath other) :
        base(leftBound, rightBound, other) 
    { }

    public override Vector3 getNextPosition(float speed, Vector3 curentPosition)
    {
        if (!isInited)
        {
            startPosition = curentPosition;
            isInited = true;
        }
        float x;
        float y = curentPosition.y - speed;

        // asin(sin(t)) folds t into a linear zigzag between -pi/2 and pi/2, and the 2/pi factor
        // scales it to swing within a1 of the start, with one cycle every a2 units of y.
        x = startPosition.x + 2 * (args.a1 / Mathf.PI) * Mathf.Asin(Mathf.Sin((2 * Mathf.PI / args.a2) * y));
        return new Vector3(x, y, 0);
    }

    public override Arguments getArgs()
    {
        float p = Random.Range(0.0f, 2.0f) + 2;

        if ((rightBound - startPosition.x) > (startPosition.x - leftBound))
        {
            // The 1.2 factor lets the peaks reach up to 20 percent past the nearer bound.
            return new Arguments((startPosition.x - leftBound) * Random.value * 1.2f, p);
        }
        else
        {
            return new Arguments((rightBound - startPosition.x) * Random.value * 1.2f, p);
        }
    }
}
