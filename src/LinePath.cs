/*
 * Moves an insect down by speed on each call and shifts its x in proportion to the distance it has
 * fallen, so it follows a straight slanted line from its first position.
 */
using UnityEngine;

public class LinePath:BasePath
{
    float bottomBound;


    public LinePath(float leftBound, float rightBound, Vector3 startPoint) :
        base( leftBound,  rightBound,  startPoint)
    {


    }

    public LinePath(float leftBound, float rightBound, BasePath other) :
        base(leftBound, rightBound, other) 
    { }

    public override Vector3 getNextPosition(float speed, Vector3 curentPosition)
    {
        if (!isInited)
        {
            startPosition = curentPosition;
            bottomBound = Camera.main.ScreenToWorldPoint(Vector3.zero).y;
            isInited = true;
        }
        float x;
        float y = curentPosition.y - speed;
        // sk is the distance fallen divided by (bottom minus start y); with start y 5 and bottom
        // -5, after falling 2 it is 2 / -10 = -0.2, so x sits at start x minus 0.2 times (a1 - h).
        float sk = (startPosition.y - curentPosition.y) / (bottomBound - startPosition.y);
        float h =  rightBound - startPosition.x + leftBound;
        x = startPosition.x + sk * (args.a1 - h);
        return new Vector3(x, y, 0);
    }

    public override Arguments getArgs()
    {
        return new Arguments(leftBound + Random.value * (rightBound - leftBound));
    }
}
