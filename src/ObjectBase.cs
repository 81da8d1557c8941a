/// <summary>
/// Common base for received objects; ReadData ignores packets unless a subclass overrides it.
/// </summary>
public class ObjectBase
{
    public virtual void ReadData(IxdeviaDataProcessor ixdeviaDataProcessor)
    {
    }
}
