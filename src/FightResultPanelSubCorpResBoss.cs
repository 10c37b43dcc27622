/*
 * Shows the damage and score of a corps resource boss fight and, once the values are written,
 * sends the result-finished event. Values set while the panel is inactive are only stored until
 * UpdateUI is called.
 */
using UnityEngine;

public class FightResultPanelSubCorpResBoss : MonoBehaviour {
    UILabel uiLabelDamage;
    UILabel uiLabelScore;

    int m_nBattleDamage = 0;
    int m_nBattleScore = 0;
	void Awake () 
    {                
        CreateUI();        
	}

    void CreateUI() {
        uiLabelDamage   = transform.FindChild("Damage").GetComponent<UILabel>();
        uiLabelScore    = transform.FindChild("Score").GetComponent<UILabel>();
    }

    public void SetBattleScore(int nScore, int nDamage) {
        m_nBattleScore = nScore;
        m_nBattleDamage = nDamage;
        // Labels are written and the event is sent only when the panel is visible; otherwise the
        // caller must call UpdateUI later.
        if (gameObject.activeInHierarchy) {
            UpdateUI();
        }
    }

    public void UpdateUI() {
        uiLabelDamage.text  = m_nBattleDamage.ToString();
        uiLabelScore.text   = m_nBattleScore.ToString();
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
    }
}
