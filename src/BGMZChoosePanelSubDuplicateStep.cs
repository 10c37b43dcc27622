/*
 * Shows one progress step: id 0 shows the wen placeholder and hides the type sprite, while a
 * nonzero id shows the type sprite, named "s" plus the info type.
 */
using UnityEngine;

public class BGMZChoosePanelSubDuplicateStep : MonoBehaviour {
    private GameObject m_goWen;

	private UISprite uiSpriteType;

    void Awake() {
        m_goWen = transform.FindChild("wen").gameObject;
		uiSpriteType = transform.FindChild("type").GetComponent<UISprite>();
    }

    public void UpdateUI(int nDuplicateID) {
        m_goWen.gameObject.SetActive(0 == nDuplicateID);
        uiSpriteType.gameObject.SetActive(0 != nDuplicateID);

		// If there is no info for the id, the sprite keeps its previous name.
		CBGMZInfoUnitConfig info =  CConfig.BGMZInfo.GetBGMZInfoByID(nDuplicateID);
		if(null != info){
			uiSpriteType.spriteName = "s" + info.nType;
		}
	}
}
