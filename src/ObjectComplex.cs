/// <summary>
/// Holds the decoded channel state of a fixture with colour, movement, gobo, prism and wash, and
/// turns each ReadData packet into calls to virtual Update hooks that subclasses override. Each
/// private setter stores a value and calls its hook only when the value differs. A packet that
/// repeats the current state therefore triggers nothing, and the starting zeros trigger nothing
/// until another value arrives.
/// </summary>
public class ObjectComplex : ObjectBase
{
    /// <summary>
    /// Values are stored as received, and each subclass decides their units; FixtureScan, for
    /// example, reads openingAngle, pan and tilt as tenths of a degree.
    /// </summary>
    public int openingAngle = 0;
    public byte color1r = 0;
    public byte color1g = 0;
    public byte color1b = 0;
    public byte color2r = 0;
    public byte color2b = 0;
    public byte color2g = 0;
    public int panAngle = 0;
    public int tiltAngle = 0;
    public int goboId = 0;
    public int goboRotateAngle = 0;
    public byte prismaFaceCount = 0;
    public int prismaRotateAngle = 0;
    public byte wash = 0;

    /// <summary>
    /// The hooks are empty, so a subclass overrides only the channels its model has. They run after
    /// the new value is stored.
    /// </summary>
    public virtual void UpdateWash() { }
    public virtual void UpdatePrismaRotateAngle() { }
    public virtual void UpdatePrismaFaceCount() { }
    public virtual void UpdateGoboRotateAngle() { }
    public virtual void UpdateGoboId() { }
    public virtual void UpdateTiltAngle() { }
    public virtual void UpdatePanAngle() { }
    public virtual void UpdateColor2g() { }
    public virtual void UpdateColor2b() { }
    public virtual void UpdateColor2r() { }
    public virtual void UpdateColor1b() { }
    public virtual void UpdateColor1g() { }
    public virtual void UpdateColor1r() { }
    public virtual void UpdateOpeningAngle() { }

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

    private void SetColor2r(byte value)
    {
        if (value != color2r)
        {
            color2r = value;
            UpdateColor2r();
        }
    }

    private void SetColor2b(byte value)
    {
        if (value != color2b)
        {
            color2b = value;
            UpdateColor2b();
        }
    }

    private void SetColor2g(byte value)
    {
        if (value != color2g)
        {
            color2g = value;
            UpdateColor2g();
        }
    }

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

    private void SetGoboId(int value)
    {
        if (value != goboId)
        {
            goboId = value;
            UpdateGoboId();
        }
    }

    private void SetGoboRotateAngle(int value)
    {
        if (value != goboRotateAngle)
        {
            goboRotateAngle = value;
            UpdateGoboRotateAngle();
        }
    }

    private void SetPrismaFaceCount(byte value)
    {
        if (value != prismaFaceCount)
        {
            prismaFaceCount = value;
            UpdatePrismaFaceCount();
        }
    }

    private void SetPrismaRotateAngle(int value)
    {
        if (value != prismaRotateAngle)
        {
            prismaRotateAngle = value;
            UpdatePrismaRotateAngle();
        }
    }

    private void SetWash(byte value)
    {
        if (value != wash)
        {
            wash = value;
            UpdateWash();
        }
    }

    public override void ReadData(IxdeviaDataProcessor ixdeviaDataProcessor)
    {
        // Bytes 0 to 2 are the header and the 16-bit index already read by GameManager. State runs
        // from byte 3 to byte 22, so a packet needs 23 bytes.
        ixdeviaDataProcessor.ResetTo(3);
        // If the packet ends early, the read throws after the earlier setters have run, so their
        // values and hooks stay applied.
        SetOpeningAngle(ixdeviaDataProcessor.ReadSignedSmallInteger());
        SetColor1r(ixdeviaDataProcessor.ReadByte());
        SetColor1g(ixdeviaDataProcessor.ReadByte());
        SetColor1b(ixdeviaDataProcessor.ReadByte());
        // Packet order is r, g, b for both colours, which differs from the declaration order of
        // the color2 fields.
        SetColor2r(ixdeviaDataProcessor.ReadByte());
        SetColor2g(ixdeviaDataProcessor.ReadByte());
        SetColor2b(ixdeviaDataProcessor.ReadByte());
        SetPanAngle(ixdeviaDataProcessor.ReadSignedSmallInteger());
        SetTiltAngle(ixdeviaDataProcessor.ReadSignedSmallInteger());
        SetGoboId(ixdeviaDataProcessor.ReadUnsignedSmallInteger());
        SetGoboRotateAngle(ixdeviaDataProcessor.ReadSignedSmallInteger());
        SetPrismaFaceCount(ixdeviaDataProcessor.ReadByte());
        SetPrismaRotateAngle(ixdeviaDataProcessor.ReadSignedSmallInteger());
        SetWash(ixdeviaDataProcessor.ReadByte());
    }
}
