/*
 * Moves an insect down by a fixed step toward each new target while choosing a fresh random x
 * within the bounds every time, which gives a jittery zigzag.
 */
using UnityEngine;

public class RandomPath:BasePath
{
    public RandomPath(float leftBound, float rightBound, Vector3 startPoint) :
        base( leftBound,  rightBound,  startPoint)
    {

    }

    public override Vector3 getNextPosition(float speed, Vector3 curentPosition)
    {
        if (!isInited)
        {
            startPosition = curentPosition;
            isInited = true;
        }

        float x;

        float y = curentPosition.y - args.a1;
        x = leftBound + Random.value * (rightBound - leftBound);
        return new Vector3(x, y, 0);
    }

    public override Arguments getArgs()
    {
        float a = Camera.main.ScreenToWorldPoint(Vector3.zero).y;
        int rand = Random.Range(0, 10) + 3;
        // The step splits the distance from the screen bottom to the start into rand - 1 parts,
        // where rand is 3 to 12; a distance of 10 with rand 3 gives steps of 5.
        return new Arguments(Mathf.Abs(a - startPosition.y) / (rand - 1));
    }
}
