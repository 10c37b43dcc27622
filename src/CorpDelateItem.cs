/*
 * Shows one corps member in a row: name, "Lv." level, force, VIP level, position, cycle donation
 * and face image. Awake caches the labels and texture by child path, and ShowData writes a
 * CCorpsMemberUnitData into them and does nothing when given null.
 */
using UnityEngine;

public class CorpDelateItem : MonoBehaviour
{
    UILabel labelName;
    UILabel labelLevel;
    UILabel labelPows;
    UILabel labelVipLevel;
    UILabel labelPost;
    UILabel labelContributuion;
    UITexture textureIcon;
    void Awake()
    {
        labelName = transform.FindChild("roleFace/LabelName").GetComponent<UILabel>();
        labelLevel = transform.FindChild("LabelLevel").GetComponent<UILabel>();
        labelPows = transform.FindChild("roleFace/LabelPow/Label").GetComponent<UILabel>();
        labelVipLevel = transform.FindChild("roleFace/VIPLevel").GetComponent<UILabel>();
        labelPost = transform.FindChild("LabelPost/Label").GetComponent<UILabel>();
        labelContributuion = transform.FindChild("LabelContributuion/Label").GetComponent<UILabel>();
        textureIcon = transform.FindChild("TextureRoleFace").GetComponent<UITexture>();
    }

    public void ShowData(CCorpsMemberUnitData data)
    {
        if (data == null)
        {
            return;
        }

        this.labelName.text = data.strUserName;
        string levelStr = "Lv." + data.nLevel.ToString();
        this.labelLevel.text = levelStr;

        this.labelPows.text = data.nForce.ToString();
        this.labelVipLevel.text = data.nVip.ToString();
        // The position text comes from CStringUtils.GetCorpPosition and is prefixed with a color
        // tag.
        this.labelPost.text = "[e7e7e7]" + CStringUtils.GetCorpPosition(data.nPosition);
        this.labelContributuion.text = data.nCycleDonate.ToString();
        // The face image for nFace is loaded into textureIcon through the resource manager.
        CResManager.singleton.LoadRoleFaceHUDUIRes(this.textureIcon, data.nFace, string.Empty);
    }

}
