/*
 * Reads the same record layout as ObjectSimple but keeps two sets of colour fields. newColor1*
 * holds the target written by ReadData, and currentColor1* holds the displayed value that
 * ProcessColors moves toward it. A rising channel jumps straight to its target, while a falling
 * one steps down by at most 20 per call. UpdateColors fires once per call when any channel moved.
 * The colour setters call no hook, so colour changes appear only through ProcessColors, while the
 * opening angle still notifies at once.
 */
using UnityEngine;
public class ObjectSimpleFadeOut : ObjectBase
{
    public int openingAngle;
    public byte newColor1r;
    public byte newColor1g;
    public byte newColor1b;
    public byte currentColor1r;
    public byte currentColor1g;
    public byte currentColor1b;

    public virtual void UpdateColors()
    { }

    public virtual void UpdateOpeningAngle()
    { }
    public virtual void UpdateDimmer()
    { }

    private void SetOpeningAngle(int value)
    {
        if (value != openingAngle)
        {
            openingAngle = value;
            UpdateOpeningAngle();
        }
    }

    private void SetColor1r(byte value)
    {
        if (value != newColor1r)
        {
            newColor1r = value;
        }
    }

    private void SetColor1g(byte value)
    {
        if (value != newColor1g)
        {
            newColor1g = value;
        }
    }

    private void SetColor1b(byte value)
    {
        if (value != newColor1b)
        {
            newColor1b = value;
        }
    }

    public override void ReadData(IxdeviaDataProcessor ixdeviaDataProcessor)
    {
        ixdeviaDataProcessor.ResetTo(3);
        SetOpeningAngle(ixdeviaDataProcessor.ReadSignedSmallInteger());

        SetColor1r(ixdeviaDataProcessor.ReadByte());
        SetColor1g(ixdeviaDataProcessor.ReadByte());
        SetColor1b(ixdeviaDataProcessor.ReadByte());
    }

    /// <summary>
    /// Each call advances a fade by one step, so it must be called repeatedly to finish one:
    /// current 100 with target 30 becomes 80, 60 and 40, then 30 on the fourth call, because the
    /// remaining gap of 10 is not over 20.
    /// </summary>
    public void ProcessColors()
    {
        bool dirty = false;
        if (newColor1r > currentColor1r)
        {
            currentColor1r = newColor1r;
            dirty = true;
        }
        if (newColor1g > currentColor1g)
        {
            currentColor1g = newColor1g;
            dirty = true;
        }
        if (newColor1b > currentColor1b)
        {
            currentColor1b = newColor1b;
            dirty = true;
        }

        // Increases were already applied above and now equal the target, so in one call a channel
        // can enter only one of the two branches.
        if (newColor1r < currentColor1r)
        {
            // The subtraction is done in int, so there is no byte wraparound. A gap of exactly 20
            // takes the else branch and lands on the target.
            if (currentColor1r - newColor1r > 20)
            {
                currentColor1r -= 20;
            }
            else
            {
                currentColor1r = newColor1r;
            }
            dirty = true;
        }
        if (newColor1g < currentColor1g)
        {
            if (currentColor1g - newColor1g > 20)
            {
                currentColor1g -= 20;
            }
            else
            {
                currentColor1g = newColor1g;
            }
            dirty = true;
        }
        if (newColor1b < currentColor1b)
        {
            if (currentColor1b - newColor1b > 20)
            {
                currentColor1b -= 20;
            }
            else
            {
                currentColor1b = newColor1b;
            }
            dirty = true;
        }

        if (dirty)
        {
            UpdateColors();
        }
    }
}
