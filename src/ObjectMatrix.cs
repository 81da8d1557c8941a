/// <summary>
/// Holds the pan, tilt, dimmer and RGB pixel buffer of a matrix fixture, fills them from line
/// packets and calls hooks that subclasses override. data starts empty, so no pixel is stored until
/// data is given a length.
/// </summary>
public class ObjectMatrix : ObjectBase
{
    public int panAngle = 0;
    public int tiltAngle = 0;
    public byte dimmerValue = 255;
    public byte[] data = new byte[0];

    public virtual void UpdateData(int line) { }
    public virtual void UpdatePanAngle() { }
    public virtual void UpdateTiltAngle() { }
    public virtual void UpdateDimmer() { }


    private void SetPanAngle(int value)
    {
        if (value != panAngle)
        {
            panAngle = value;
            UpdatePanAngle();
        }
    }

    private void SetTiltAngle(int value)
    {
        if (value != tiltAngle)
        {
            tiltAngle = value;
            UpdateTiltAngle();
        }
    }

    private void SetDimmer(byte value)
    {
        if (value != dimmerValue)
        {
            dimmerValue = value;
            UpdateDimmer();
        }
    }

    public override void ReadData(IxdeviaDataProcessor ixdeviaDataProcessor)
    {
        ixdeviaDataProcessor.ResetTo(3);
        int panAngle = ixdeviaDataProcessor.ReadSignedSmallInteger();
        int tiltAngle = ixdeviaDataProcessor.ReadSignedSmallInteger();
        byte dimmer = ixdeviaDataProcessor.ReadByte();
        int line = ixdeviaDataProcessor.ReadSignedSmallInteger();
        if (line == 0)
        {
            SetPanAngle(panAngle);
            SetTiltAngle(tiltAngle);
            SetDimmer(dimmer);
        }
        line *= 450;
        for (int x = line * 3; x < (line + 450) * 3; x++)
        {
            if (x < data.Length)
            {
                data[x] = ixdeviaDataProcessor.ReadByte();
            }
        }
        UpdateData(line);
    }
}
