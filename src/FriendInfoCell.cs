/*
 * Shows a text line on a background sized to the text and matches the collider height to that
 * background.
 */
using UnityEngine;

/// <summary>
//======================================
// 聊天界面的聊天时间
//======================================
/// </summary>

public class FriendInfoCell : MonoBehaviour
{
    private UISprite bgInfo;
    private UILabel txtInfo;

    private BoxCollider box;

    private void Awake()
    {
        bgInfo = transform.FindChild("bgInfo").GetComponent<UISprite>();
        txtInfo = transform.FindChild("txtInfo").GetComponent<UILabel>();
        box = GetComponent<BoxCollider>();
    }

    public void SetData(string str)
    {
        txtInfo.text = str;
        // Adds the label height minus 5 to the current background height: a 24 label on a 30
        // background gives 49.
        bgInfo.SetDimensions(bgInfo.width, txtInfo.height + bgInfo.height - 5);

        if (box != null)
            box.size = new Vector3(box.size.x, GetHeightDiff(), 0);
    }

    public int GetHeightDiff()
    {
        return bgInfo.height;
    }
}
