/*
 * Holds the queue of world event steps for one event id and plays them in order through the social
 * stage. Init loads the steps and, for a positive trigger id, the trigger config. Each RunOpera
 * call removes the head step and performs it. Instant steps recurse straight into the next one,
 * while steps that take time return and leave the rest for a later call. When the queue is empty,
 * RunOpera resets the camera, clears the stage's opera-running flag and handles completion, which
 * can finish a newbie guide drama.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSocialOperaTrigger
{
    /// <summary>
    /// Init reads the steps for this id, so it must be assigned before Init is called.
    /// </summary>
    public int eventID;
    public CWorldEventTriggerUnitConfig eventTriggerCfg;

    /// <summary>
    /// Replaced in Init by the list that config returns; RunOpera removes steps from this list as
    /// they run.
    /// </summary>
    private List<CWorldEventUnitConfig> m_operaList = new List<CWorldEventUnitConfig>();

    public CSocialOperaTrigger()
    {

    }

    public void Init(int triggerID = 0)
    {
        if (triggerID > 0)
        {
            eventTriggerCfg = CConfig.WorldEventTrigger.GetData(triggerID);
        }

        m_operaList = CConfig.WorldEvent.GetData(eventID);
    }

    public bool HaveOpera()
    {
        if (m_operaList.Count > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true whenever a step was taken from the queue and false once it is empty; the
    /// parameter receives the pause end time for sleep steps.
    /// </summary>
    public bool RunOpera(CSocialOpera tigger)
    {
        if (m_operaList.Count > 0)
        {
            // The running flag is set on every call that finds steps and is cleared only in the
            // empty branch below.
            CSocialStage.singleton.SetOperaRun(true);
            CWorldEventUnitConfig tmpOpera = m_operaList[0];
            if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Drama)
            {
                // Shows the dialog and stops here; the following steps wait for a later call.
                CUIPanelContral.ShowDramaDialogPanel(tmpOpera.nData1);

                m_operaList.RemoveAt(0);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Sleep)
            {
                if (tmpOpera.nData1 > 0)
                {
                    // nData1 is in milliseconds: 1500 gives a pause ending 1.5 seconds from now,
                    // and the next step waits for a later call.
                    tigger.SetPauseEndTime(Time.time + tmpOpera.nData1 * 0.001f);
                    m_operaList.RemoveAt(0);
                }
                else
                {
                    m_operaList.RemoveAt(0);

                    // A sleep of zero or less is dropped and the next step runs at once; if that
                    // empties the queue, completion runs inside the recursion and this call still
                    // returns true.
                    RunOpera(tigger);
                }
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Shake)
            {
                if (tmpOpera.nData1 > 0)
                {
                    CSocialStage.singleton.Shake(tmpOpera.nData1);
                }
                // Shake does not wait: the step is removed and the next one runs in the same call,
                // even when nData1 is 0 and no shake starts.
                m_operaList.RemoveAt(0);

                RunOpera(tigger);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Create_Opera_Npc)
            {
                // In this branch and the other non-recursing ones (move, both effects, camera look
                // at position, camera move, run event), the step is removed before the stage
                // action starts, and the rest of the queue waits for a later RunOpera call.
                m_operaList.RemoveAt(0);

                CSocialStage.singleton.ActionCreateOperaRole(tmpOpera.nData1, tmpOpera.nData2,
                    tmpOpera.nData3, tmpOpera.nData4, tmpOpera.nData5, tmpOpera.nData6, tmpOpera.nData7, tmpOpera.strAction);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Move_Opera_Npc)
            {
                m_operaList.RemoveAt(0);

                CSocialStage.singleton.ActionMoveOperaRole(tmpOpera.nData1, tmpOpera.nData2,
                    tmpOpera.nData3, tmpOpera.nData4, tmpOpera.nData5, tmpOpera.nData6, tmpOpera.strAction);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Opera_Npc_Play_Animator)
            {
                CSocialStage.singleton.ActionOperaPlayAnimator(tmpOpera.nData1, tmpOpera.nData2, tmpOpera.strAction);
                m_operaList.RemoveAt(0);

                RunOpera(tigger);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Opera_Npc_Direction)
            {
                CSocialStage.singleton.ActionDirectionOperaRole(tmpOpera.nData1, tmpOpera.nData2);
                m_operaList.RemoveAt(0);

                RunOpera(tigger);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Destroy_Opera_Npc)
            {
                CSocialStage.singleton.ActionDestroyOperaRole(tmpOpera.nData1);
                m_operaList.RemoveAt(0);

                RunOpera(tigger);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Opera_Npc_Effect_1)
            {
                m_operaList.RemoveAt(0);

                CSocialStage.singleton.ActionCreateOperaLightingEffect(tmpOpera.nData1, tmpOpera.nData2, tmpOpera.nData3);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Opera_Npc_Effect_2)
            {
                m_operaList.RemoveAt(0);

                CSocialStage.singleton.ActionCreateOperaPosLightingEffect(tmpOpera.nData1, tmpOpera.nData2,
                    tmpOpera.nData3, tmpOpera.nData4, tmpOpera.nData5, tmpOpera.nData6, tmpOpera.nData7,
                    tmpOpera.nData8, tmpOpera.nData9, tmpOpera.nData10);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Camera_look_Opera_Npc)
            {
                CSocialStage.singleton.ActionCameraOperaLookRole(tmpOpera.nData1, tmpOpera.nData2, tmpOpera.nData3, tmpOpera.nData4);
                m_operaList.RemoveAt(0);

                RunOpera(tigger);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Camera_look_Opera_Pos)
            {
                m_operaList.RemoveAt(0);

                CSocialStage.singleton.ActionCameraOperaLookPos(tmpOpera.nData1,
                    tmpOpera.nData2, tmpOpera.nData3, tmpOpera.nData4, tmpOpera.nData5, tmpOpera.nData6, tmpOpera.nData7);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Camera_Move_Opera)
            {
                m_operaList.RemoveAt(0);

                CSocialStage.singleton.ActionCameraOperaMove(tmpOpera.nData1, tmpOpera.nData2, tmpOpera.nData3,
                    tmpOpera.nData4, tmpOpera.nData5, tmpOpera.nData6);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Run_Event)
            {
                m_operaList.RemoveAt(0);

                CSocialStage.singleton.ActionRunEvent(tmpOpera.nData1, tmpOpera.nData2, tmpOpera.nData3, tmpOpera.strAction);
            }
            else if (tmpOpera.nType == (int)eSocialOperaType.Social_Opera_Type_Show_Black_Scene)
            {
                // The black scene event is dispatched and the next step runs immediately.
                EventDispatcher.GameWorld.DispatchEvent("operaScoialUIShowBlackScene");
                m_operaList.RemoveAt(0);

                RunOpera(tigger);
            }
            else
            {
                // Unknown step types are dropped without any action, but the call still returns
                // true.
                m_operaList.RemoveAt(0);
            }

            return true;
        }
        else
        {
            // Empty queue: the camera is reset and the running flag is cleared before completion
            // is handled.
            CSocialStage.singleton.ResetSocialCamera();

            CSocialStage.singleton.SetOperaRun(false);

            OnOperaComplete();

            return false;
        }
    }

    private void OnOperaComplete()
    {
        // The newbie guide drama is finished only for the trigger whose id matches the configured
        // newbie opera trigger; events started without a trigger id skip this.
        if (null != eventTriggerCfg && eventTriggerCfg.nID == CConfig.Config.GetNewbieSocialOperaTigger())
        {
            CNewbieGuideManager.singleton.NewbieGuideDramaFinish();
        }
    }
}
