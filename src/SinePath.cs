/*
 * Moves an insect down by speed on each call and sets its x to a sine of the current y around its
 * first position. The amplitude, half-period and side are drawn when the path is built.
 */
using UnityEngine;

public class SinePath:BasePath
{
    public SinePath(float leftBound, float rightBound, Vector3 startPoint) :
        base(leftBound, rightBound, startPoint) 
    {
        
    }

    public SinePath(float leftBound, float rightBound, BasePath other) :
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

        // a3 flips the side; the offset returns to zero every a2 units of y, so with a2 2.5 it
        // crosses the start x every 2.5 units.
        x = startPosition.x + args.a3 * args.a1 * Mathf.Sin(Mathf.PI / args.a2 * curentPosition.y);

        return new Vector3(x, y, 0);
    }

    public override Arguments getArgs()
    {
        float p = Random.Range(0.0f, 2.0f) + 2;
        int d = Random.Range(0, 2) == 1 ? 1 : -1;

        // The amplitude is a random fraction of the distance to the nearer bound, so both peaks
        // stay inside the bounds.
        if ((rightBound - startPosition.x) > (startPosition.x - leftBound))
        {
            return new Arguments((startPosition.x - leftBound) * Random.value, p, d);
        }
        else
        {
            return new Arguments((rightBound - startPosition.x) * Random.value, p, d);
        }
    }
}
