/*
 * Shows the loss view for the military duplicate. It has three improvement tips, toggled by
 * unlocked functions and laid out by how many are visible, an exit button back to the main scene,
 * and a continue button that re-enters the next military step. UpdateUI relies on the tips cached
 * in Awake and fires the tween-finish event when done.
 */
using UnityEngine;


public class FightResultPanelSubLoseMilitray : MonoBehaviour
{
    private const int MAX_LOSE_TIP = 3;
    private const int TIP_WIDTH = 175;

    private Vector3 vPosInit = Vector3.zero;
    private GameObject[] goLoseTip = new GameObject[MAX_LOSE_TIP];
   
    void Awake()
    {
        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            string strName = string.Format("Strength{0:d}", (i + 1));
            goLoseTip[i] = this.transform.FindChild(strName).gameObject;
        }
        vPosInit = goLoseTip[0].transform.localPosition;

        ExButton btnExit = this.transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExit.onClick.Add(new EventDelegate(OnBtnExitClick));

        ExButton btnGo = this.transform.FindChild("btnContinue").GetComponent<ExButton>();
        btnGo.onClick.Add(new EventDelegate(OnBtnGoClick));
    }

    public void UpdateUI()
    {
        goLoseTip[0].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_EQUIP));  // 强化
        goLoseTip[1].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_HORSE)); // 坐骑
        goLoseTip[2].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_COST)); // 宝石

        int nCount = 0;
        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            if (goLoseTip[i].activeSelf)
            {
                nCount++;
            }
        }

        // 此处调节脱离失败提示框靠左水平距离
        float fOffsetX = vPosInit.x;
        // Integer division means only 0 or 1 visible tips take this branch, and a lone tip lands
        // at vPosInit.x + 1.5*175 = vPosInit.x + 262.5. Two or three tips start at (1-n)/2*175, so
        // two sit at -87.5 and 87.5 and three at -175, 0 and 175.
        if (nCount / 2 == 0)
        {
            fOffsetX = vPosInit.x + ((4 - nCount) / 2.0f) * TIP_WIDTH;
        }
        else
        {
            fOffsetX = (1 - nCount) / 2.0f * TIP_WIDTH;
        }

        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            if (goLoseTip[i].activeSelf)
            {
                goLoseTip[i].transform.localPosition = new Vector3(fOffsetX, goLoseTip[i].transform.localPosition.y, goLoseTip[i].transform.localPosition.z);
                fOffsetX += TIP_WIDTH;
            }
        }

        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultTweenFinish);
    }
    private void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultrReturnMainScene);
    }

    private void OnBtnGoClick()
    {
        // Re-entry uses the step stored in shared duplicate data, not a value kept by this view.
        CData.duplicate.EnterMilitrayDuplicate(CData.duplicate.nMilitrayDuplicateNextStep);
    } 
}
