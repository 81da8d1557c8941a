/*
 * Copies a decoded object record into fields. ReadData reads an opening angle and three colour
 * bytes from the processor. Each private setter stores its value and calls the matching virtual
 * Update hook only when the value differs from the stored one, so repeated identical reads trigger
 * nothing. The hooks are empty here, so only an override reacts to changes.
 */
using UnityEngine;
public class ObjectSimple : ObjectBase
{
    public int openingAngle;
    public byte color1r;
    public byte color1g;
    public byte color1b;

    public virtual void UpdateColor1b()
    { }
    public virtual void UpdateColor1g()
    { }
    public virtual void UpdateColor1r()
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
        if (value != color1r)
        {
            color1r = value;
            UpdateColor1r();
        }
    }

    private void SetColor1g(byte value)
    {
        if (value != color1g)
        {
            color1g = value;
            UpdateColor1g();
        }
    }

    private void SetColor1b(byte value)
    {
        if (value != color1b)
        {
            color1b = value;
            UpdateColor1b();
        }
    }

	public override void ReadData(IxdeviaDataProcessor ixdeviaDataProcessor)
	{
        // Every read starts from ResetTo(3), so the order below (a signed small integer, then red,
        // green and blue bytes) is the layout this class depends on.
        ixdeviaDataProcessor.ResetTo(3);
        SetOpeningAngle(ixdeviaDataProcessor.ReadSignedSmallInteger());

        SetColor1r(ixdeviaDataProcessor.ReadByte());
        SetColor1g(ixdeviaDataProcessor.ReadByte());
        SetColor1b(ixdeviaDataProcessor.ReadByte());
	}
}
