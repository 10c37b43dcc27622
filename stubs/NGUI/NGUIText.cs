// Stand-in for NGUI's NGUIText (not the toolkit itself): only its Alignment enum is used.
public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }
}
