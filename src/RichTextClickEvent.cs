/*
 * Forwards a click on a label's hyperlink to a RichTextProcessing on the parent, passing the URL
 * found under the last UICamera hit.
 */
using UnityEngine;

public class RichTextClickEvent : MonoBehaviour
{
    private RichTextProcessing processing;

    public RichTextClickEvent()
    {
    }

    //这个方法是自动执行的，如果要执行的话，需要添加一个BoxCollide
    public void OnClick()
    {
        UILabel label = base.GetComponent<UILabel>();
        string text = label.GetUrlAtPosition(UICamera.lastHit.point);
        if (this.processing == null)
        {
            // The parent lookup is cached after the first success. With no processor the click is
            // dropped.
            this.processing = base.transform.parent.GetComponent<RichTextProcessing>();
        }
        if (this.processing == null)
        {
            return;
        }
        this.processing.ClickHyperLinks(text);
    }
}
