/*
 * Shows the unlock requirements of the current artifact and an unlock button. UpdateUI fills up to
 * five condition rows from the non-zero requirement fields of the artifact config. It packs them
 * into the first free slots and combines their completion flags with AND. The button is visible
 * only when the current artifact's ID matches an entry picked from the ordered artifact list by
 * the next-to-unlock ID. When visible, the button is greyed and disabled until every condition is
 * met. A click sends an unlock request only if the button is not grey.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArtifactPanelLockPage : MonoBehaviour {
    //===========================================================
    private const int  MAX_LOCK_CONDITION = 5;

    //-----------------------------------------------------------
    private ExButton                                m_btnUnlock = null;
    private ArtifactPanelLockPageSingleCondition[]  m_arrayLockCondition = new ArtifactPanelLockPageSingleCondition[MAX_LOCK_CONDITION];

    //===========================================================
    void Awake() {
        CreateUI();
        Utils.UIOnClick(gameObject, "BtnUnlock", OnClickBtnUnlock, true);
    }

    //===========================================================
    private void CreateUI() {
        // Every condition row is hidden here, so rows not refilled by UpdateUI stay hidden.
        Utils.AttachComponentByPath<ExButton>(ref m_btnUnlock,  transform,   "BtnUnlock",    false,   true);

        for (int i = 0; i < MAX_LOCK_CONDITION; ++i) {
            string strPath = string.Format("UnlockCondition_{0}", i);
            Utils.AttachComponentByPath<ArtifactPanelLockPageSingleCondition>(ref m_arrayLockCondition[i],  transform,  strPath,    false,  true);

            Utils.SetActiveSafety(m_arrayLockCondition[i],  false);
        }
    }

    //===========================================================
    public void UpdateUI() {
        // Binding again also hides all rows before they are refilled.
        CreateUI();
        CArtifactUnitConfig config = CConfig.Artifact.GetArtifactUnitConfigByID(CData.artifact.nCurrentArtifactID);

        //已经解锁，设置解锁道具
        bool bAllConditionComplete = true;

        if (null != config) {
            int idx = 0;
            // Each non-zero requirement takes the next free row, so requirements 1 and 3 fill rows
            // 0 and 1. The index is copied before the increment so that the completion flag is
            // read from the row just filled. Once one condition fails, the later rows are no
            // longer read for the flag.
            if (0 != config.nUnlockReq1) {
                Utils.SetActiveSafety(m_arrayLockCondition[idx], true);
                int idxBackup = idx;
                m_arrayLockCondition[idx++].SetData(config.nUnlockReq1, config.nUnlockReqNum1);
                if (bAllConditionComplete) {
                    bAllConditionComplete = m_arrayLockCondition[idxBackup].bComplete;
                }
            }

            if (0 != config.nUnlockReq2) {
                Utils.SetActiveSafety(m_arrayLockCondition[idx], true);
                int idxBackup = idx;
                m_arrayLockCondition[idx++].SetData(config.nUnlockReq2, config.nUnlockReqNum2);
                if (bAllConditionComplete) {
                    bAllConditionComplete = m_arrayLockCondition[idxBackup].bComplete;
                }
            }

            if (0 != config.nUnlockReq3) {
                Utils.SetActiveSafety(m_arrayLockCondition[idx], true);
                int idxBackup = idx;
                m_arrayLockCondition[idx++].SetData(config.nUnlockReq3, config.nUnlockReqNum3);
                if (bAllConditionComplete) {
                    bAllConditionComplete = m_arrayLockCondition[idxBackup].bComplete;
                }
            }

            if (0 != config.nUnlockReq4) {
                Utils.SetActiveSafety(m_arrayLockCondition[idx], true);
                int idxBackup = idx;
                m_arrayLockCondition[idx++].SetData(config.nUnlockReq4, config.nUnlockReqNum4);
                if (bAllConditionComplete) {
                    bAllConditionComplete = m_arrayLockCondition[idxBackup].bComplete;
                }
            }

            if (0 != config.nUnlockReq5) {
                Utils.SetActiveSafety(m_arrayLockCondition[idx], true);
                int idxBackup = idx;
                m_arrayLockCondition[idx++].SetData(config.nUnlockReq5, config.nUnlockReqNum5);
                if (bAllConditionComplete) {
                    bAllConditionComplete = m_arrayLockCondition[idxBackup].bComplete;
                }
            }

            List<int> lstOpenIDs    = CConfig.Artifact.GetArtifactIDList();
            int nOpenCount          = lstOpenIDs.Count;
            int nMaxIndex           = nOpenCount - 1;
            int nIndex              = 0;

            // With a next-to-unlock ID, the index moves one past its position unless it is the
            // last entry. For example, with the list [101, 102, 103] and a next ID of 102, the
            // index goes from 1 to 2 and picks 103. With no next ID, index 0 is used.
            if (0 != CData.artifact.nNextUnlockArtifactID) {//判断是否已经全部解锁
                nIndex = lstOpenIDs.IndexOf(CData.artifact.nNextUnlockArtifactID);
                if (nIndex < nMaxIndex){
                    nIndex += 1;
                }
            }

            int nLastID = lstOpenIDs[nIndex];

            // The button shows only for the artifact whose ID equals the picked entry. With no
            // config, its visibility is left unchanged.
            if (config.nID == nLastID) {
                Utils.SetActiveSafety(m_btnUnlock,  true);
            } else {
                Utils.SetActiveSafety(m_btnUnlock,  false);
            }
        }

        // The grey and enabled states are written only while the button is active in the
        // hierarchy.
        if (m_btnUnlock.gameObject.activeInHierarchy) {
            //fix bug:装备置灰之后多点几次会导致变白
            m_btnUnlock.isGrayModel     = !bAllConditionComplete;
            m_btnUnlock.isEnabled       =  bAllConditionComplete;
        }
    }

    //===========================================================
    void OnClickBtnUnlock(GameObject go) {
        // The grey state is checked here, so clicking a greyed button sends no request.
        if (!m_btnUnlock.isGrayModel) {
            CData.artifact.RequestUnlockArtifact(CData.artifact.nCurrentArtifactID);
        }
    }
}
