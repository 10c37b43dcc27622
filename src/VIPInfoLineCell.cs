/*
 * Shows one line of VIP description text in a scroll list. SetData stores the text in saveDesc,
 * and objHeight reports the line's height so VIPInfoSubPanel can stack lines.
 */
using UnityEngine;

public class VIPInfoLineCell : MonoBehaviour
{
    private UILabel txtInfo;
    private string saveDesc = string.Empty;

    private void Awake()
    {
        txtInfo = transform.FindChild("txt").GetComponent<UILabel>();
        // Applies any text SetData stored before Awake found the label.
        txtInfo.text = saveDesc;
    }

    public void SetData(string strInfo)
    {
        if (strInfo == null) strInfo = string.Empty;

        saveDesc = strInfo;

        if (txtInfo != null)
        {
            txtInfo.text = Utils.FormatString("[5fd1ff]", strInfo);
        }
    }

    public float objHeight
    {
        get
        {
            if (txtInfo != null)
            {
                // Adds 5 units of spacing below the label; 30 is the fallback before the label is
                // found.
                return txtInfo.height + 5;
            }
            return 30;
        }
    }
}
