/// <summary>
/// One row of the duplicate sweep result (prefab DuplicateResultChild): the same row as the NMRQ
/// sweep's, one run's rewards or the finished marker.
/// </summary>
public class DuplicateWipeResultChild : NMRQActiveWipeChild
{
}
