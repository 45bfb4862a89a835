/// <summary>
/// Holds up to two float parameters and one int parameter that a path draws at random and then
/// reads on every step.
/// </summary>
public class Arguments
{
    public float a1;
    public float a2;
    public int a3;

    public Arguments(float arg1)
    {
        a1 = arg1;
    }

    public Arguments(float arg1, float arg2)
    {
        a1 = arg1;
        a2 = arg2;
    }

    public Arguments(float arg1, float arg2, int arg3)
    {
        a1 = arg1;
        a2 = arg2;
        a3 = arg3;
    }
}
