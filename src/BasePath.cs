/*
 * Holds the state every movement path shares: horizontal bounds, a start position and randomly
 * drawn arguments. Each subclass supplies the per-call step and the argument picker.
 */
using UnityEngine;

public abstract class BasePath
{
    public float leftBound;
    public float rightBound;
    public Arguments args;
    public Vector3 startPosition;

    protected bool isInited = false;

    public abstract Vector3 getNextPosition(float speed, Vector3 curentPosition);

    public abstract Arguments getArgs();

    public BasePath(float leftBound, float rightBound,  Vector3 startPosition)
    {
        this.leftBound = leftBound;
        this.rightBound = rightBound;
        this.startPosition = startPosition;
        // getArgs is a virtual call made from the base constructor, so it runs before any subclass
        // constructor body and can rely only on the bounds and startPosition set just above.
        args = getArgs();
    }

    public BasePath(float leftBound, float rightBound, BasePath other)
    {
        this.leftBound = other.leftBound;
        this.rightBound = other.rightBound;
        this.args = other.args;
    }
}
