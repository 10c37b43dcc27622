/*
 * Shows floating text tips that drift upward and fade out after a fixed time. Pending strings sit
 * in the shared CGlobalData.nowTipsTextList. ShowText drains that list on Start and again whenever
 * the load-complete event names this panel. AddTips clones a hidden template label for each string
 * and pushes older tips up so they don't overlap. Update ages every tip each frame, moves it up,
 * and fades and destroys it once it expires.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextTipsPanel : MonoBehaviour
{
    /// <summary>
    /// Holds live tips in creation order, so the last entry is always the newest and lowest one.
    /// </summary>
    private List<TextInfoItem> textList = new List<TextInfoItem>();
    private GameObject goTextCell;

    /// <summary>
    /// Lifetime of a tip, in seconds of accumulated frame time.
    /// </summary>
    private float maxDisplayTime = 2.5f;

    void Awake ()
    {
		// The template cell stays inactive and is only cloned, so it never shows as a tip itself.
		goTextCell = transform.FindChild ("textCell").gameObject;
        goTextCell.SetActive(false);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void Start()
    {
        ShowText();
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiID == CUIIDDefine.UI_COMM_TEXT_TIPS_PANEL)
        {
            ShowText();
        }
        return null;
    }

    void ShowText()
    {
        // The shared list is cleared after copying, so each queued string is shown only once, even
        // though both Start and the load event call this method.
        for (int i = 0; i < CGlobalData.nowTipsTextList.Count; i++)
        {
            AddTips(CGlobalData.nowTipsTextList[i]);            
        }
        CGlobalData.nowTipsTextList.Clear();
    }

    /// <summary>
    /// Every new tip is placed at y = 0. If the bottom of the previous tip (its y minus its height,
    /// minus a 10-unit gap) falls below 0, all existing tips move up by the difference. For
    /// example, with the last tip at y = 20 and height 30, the bottom is 20 - 30 - 10 = -20, so
    /// every tip rises by 20 and the last tip's bottom edge plus gap lands exactly at 0.
    /// </summary>
    void AddTips(string str)
    {
        float yPoint = 0;

        GameObject goText = NGUITools.AddChild(this.gameObject, goTextCell);
        UILabel labelText = goText.GetComponent<UILabel>();
        if (labelText != null)
        {
            labelText.gameObject.SetActive(true);
            labelText.text = str;

            labelText.transform.localPosition = new Vector3(0, yPoint, 0);

            Transform tfBackground = labelText.transform.FindChild("sprBackground");
            if (tfBackground != null)
            {
                UISprite spriteBackground = tfBackground.gameObject.GetComponent<UISprite>();
                // Makes the background 50 units wider than the label's text width.
                spriteBackground.width = labelText.width + 50;
            }
        }

        if (textList.Count > 0)
        {
            TextInfoItem textLastItem = textList[textList.Count - 1];
            float y = textLastItem.goText.transform.localPosition.y - textLastItem.goText.GetComponent<UILabel>().height - 10;
            if (y < yPoint)
            {
                float differ = yPoint - y;
                foreach (TextInfoItem item in textList)
                {
                    Vector3 itemPosition = item.goText.transform.localPosition;
                    item.goText.transform.localPosition = new Vector3(itemPosition.x, itemPosition.y + differ, itemPosition.z);
                }
            }
        }
        textList.Add(new TextInfoItem(goText.gameObject));
    }

	float GetNewYPoint ()
	{
        float yPoint = 0;

        if (textList.Count > 0)
        {
            TextInfoItem textLastItem = textList[textList.Count - 1];
            float y = textLastItem.goText.transform.localPosition.y;
            UILabel labelText = textLastItem.goText.GetComponent<UILabel>();
            if (labelText != null)
            {
                y = y - labelText.height;
            }
            if (y > yPoint)
            {
                return yPoint;
            }
            else
            {
                return y;
            }
        }

		return yPoint;
	}

    void Update()
    {
        // Expired tips are collected and removed after the loop, so removal never shifts indexes
        // while the list is still being walked.
        bool deleteLocked = false;
        List<TextInfoItem> mvItem = new List<TextInfoItem>();

        for (int i = 0; i < textList.Count; i++)
        {
            TextInfoItem line = textList[i];
            if (line != null)
            {
                // Expiry is checked before the age is increased, so a tip expires in the frame
                // where its age plus this frame's delta would pass 2.5 seconds.
                if (line.nCreateTime + Time.deltaTime > maxDisplayTime)
                {
                    if (line.goText != null)
                    {
                        // Fades to near-zero alpha over 0.1 s and destroys the clone at 0.15 s,
                        // letting the fade finish first.
                        TweenAlpha.Begin(line.goText, 0.1f, 0.01f);
                        Destroy(line.goText, 0.15f);                        
                    }
                    mvItem.Add(textList[i]);
                    deleteLocked = true;
                }
                else
                {
                    line.nCreateTime += Time.deltaTime;

                    if (line.goText != null)
                    {
                        Vector3 ps = line.goText.transform.localPosition;
                        // Moves upward by one unit per frame, so drift speed follows the frame
                        // rate.
                        line.goText.transform.localPosition = new Vector3(ps.x, ps.y + 1, ps.z);
                    }
                }
            }
        }


        if (deleteLocked)
        {
            foreach (TextInfoItem line in mvItem)
            {
                textList.Remove(line);
            }
        }
    }
}

/// <summary>
/// Per-tip record. nCreateTime is used as the tip's accumulated age rather than a timestamp.
/// </summary>
class TextInfoItem
{
    public float nCreateTime;
    public float nDelayTime;
    public GameObject goText;

    public TextInfoItem(GameObject go)
    {
        goText = go;
    }
}
