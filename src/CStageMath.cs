/*
 * Point-in-rectangle tests on the XZ plane; y is ignored. Each test builds four corners from a
 * position, rotation, width and height. It then uses Multiply, a 2D cross product, to check that
 * the point lies between both pairs of opposite edges, with points on an edge counted as inside.
 */
using UnityEngine;

public class CStageMath
{
    /// <summary>
    /// Cross product of (p1 - p0) and (p2 - p0); its sign says which side of the line through p0
    /// and p2 the point p1 lies on, and 0 means on the line.
    /// </summary>
    public static float Multiply(float p1x, float p1y, float p2x, float p2y, float p0x, float p0y)
    {
        return ((p1x - p0x) * (p2y - p0y) - (p2x - p0x) * (p1y - p0y));
    }

    /// <summary>
    /// The rectangle is centred on rectPos: widthSize spans the rotated left/right axis and
    /// heightSize the rotated forward axis, half on each side.
    /// </summary>
    public static bool IsPosInRect(Vector3 targetPos, Vector3 rectPos, Quaternion quaternion, float widthSize, float heightSize)
    {
        Vector3 po1 = rectPos + quaternion * Vector3.left * widthSize * 0.5f;
        Vector3 po2 = rectPos + quaternion * Vector3.right * widthSize * 0.5f;

        Vector3 po3 = po1 + quaternion * Vector3.forward * heightSize * 0.5f;
        Vector3 po4 = po2 + quaternion * Vector3.forward * heightSize * 0.5f;
 
        Vector3 po5 = po1 - quaternion * Vector3.forward * heightSize * 0.5f;
        Vector3 po6 = po2 - quaternion * Vector3.forward * heightSize * 0.5f;

        float p0x = targetPos.x;
        float p0y = targetPos.z;
        float p1x = po3.x;
        float p1y = po3.z;
        float p2x = po4.x;
        float p2y = po4.z;

        float p3x = po6.x;
        float p3y = po6.z;
        float p4x = po5.x;
        float p4y = po5.z;

        // Each product is at most 0 when the point lies between two parallel edges. For example,
        // with the centre at the origin, no rotation and a size of 2 by 2, point (0, 0) gives -2
        // times 2 and is inside, while point (0, 2) gives 2 times 6 and is outside.
        if ((Multiply(p0x, p0y, p1x, p1y, p2x, p2y) * Multiply(p0x, p0y, p4x, p4y, p3x, p3y) <= 0) &&
                (Multiply(p0x, p0y, p4x, p4y, p1x, p1y) * Multiply(p0x, p0y, p3x, p3y, p2x, p2y) <= 0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test, but rectPos sits on the rectangle's back edge and the rectangle reaches
    /// heightSize forward from it.
    /// </summary>
    public static bool IsPosInForwardRect(Vector3 targetPos, Vector3 rectPos, Quaternion quaternion, float widthSize, float heightSize)
    {
        Vector3 po1 = rectPos + quaternion * Vector3.left * widthSize * 0.5f;
        Vector3 po2 = rectPos + quaternion * Vector3.right * widthSize * 0.5f;

        Vector3 po3 = po1 + quaternion * Vector3.forward * heightSize;
        Vector3 po4 = po2 + quaternion * Vector3.forward * heightSize;

        Vector3 po5 = po1;
        Vector3 po6 = po2;

        float p0x = targetPos.x;
        float p0y = targetPos.z;
        float p1x = po3.x;
        float p1y = po3.z;
        float p2x = po4.x;
        float p2y = po4.z;

        float p3x = po6.x;
        float p3y = po6.z;
        float p4x = po5.x;
        float p4y = po5.z;

        if ((Multiply(p0x, p0y, p1x, p1y, p2x, p2y) * Multiply(p0x, p0y, p4x, p4y, p3x, p3y) <= 0) &&
                (Multiply(p0x, p0y, p4x, p4y, p1x, p1y) * Multiply(p0x, p0y, p3x, p3y, p2x, p2y) <= 0))
        {
            return true;
        }
        return false;
    }
}
