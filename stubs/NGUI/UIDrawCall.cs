// Stand-in for NGUI's UIDrawCall (not the toolkit itself): only its Clipping enum is used.
public class UIDrawCall
{
    public enum Clipping
    {
        None = 0,
        TextureMask = 1,
        SoftClip = 3,
        ConstrainButDontClip = 4,
    }
}
