/*
 * Shows a floating army-skill effect over a fight role for three seconds. The cast handler
 * converts the role's position into UI space, moves all four effect objects there, stores the
 * skill ID and calls PlaySkillEffect. PlaySkillEffect turns on only the object whose child name
 * equals that ID and starts the timer. Update polls the timer and hides every effect once it
 * reports time over.
 */
using System;
using UnityEngine;

/// <summary>
/// 战场军团技内容
/// </summary>
public class FightHudMainPanelSubArmySkill:MonoBehaviour {
    private GameObject objSkill1;
    private GameObject objSkill2;
    private GameObject objSkill3;
    private GameObject objSkill4;
    private int nSkillIDEffect;
    private CTimer timerSkill = new CTimer();

    private void Awake() {
        objSkill1 = transform.FindChild("UI_3011001").gameObject;
        objSkill2 = transform.FindChild("UI_3021001").gameObject;
        objSkill3 = transform.FindChild("UI_3031001").gameObject;
        objSkill4 = transform.FindChild("UI_3041001").gameObject;
        objSkill1.SetActive(false);
        objSkill2.SetActive(false);
        objSkill3.SetActive(false);
        objSkill4.SetActive(false);
    }

    private void OnDestroy() {
    }

    private object OnFighDataCastArmySkill(params object[] objs) {
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        Int32 skillID = EventDispatcher.GetParamValue<Int32>(1, objs);

        CFightRole rTmp = CFightStage.singleton.GetRole(roleID);
        if (null != rTmp) {
            Vector3 pos = rTmp.transform.position;
            // The anchor is raised 1.05 and shifted 0.2 right of the role's origin in world units,
            // then mapped to screen by the scene camera and back to world by the UI camera. If the
            // role is not found, the effects keep their previous position but still play.
            pos.y += 1.05f;
            pos.x += 0.2f;
            Vector3 posScreen = Camera.main.WorldToScreenPoint(pos);
            Vector3 posUI = UICamera.mainCamera.ScreenToWorldPoint(posScreen);

            objSkill1.transform.position = posUI;
            objSkill2.transform.position = posUI;
            objSkill3.transform.position = posUI;
            objSkill4.transform.position = posUI;
        }

        nSkillIDEffect = skillID;
        PlaySkillEffect();
        return null;
    }

    private void Update() {
        if (timerSkill.TimeOver()) {
            OnTweenFinish();
        }
    }

    private void PlaySkillEffect() {
        // Exactly one effect shows for a matching ID; for example, 3021001 turns on objSkill2
        // alone. Any other ID shows none, yet the timer still restarts.
        objSkill1.SetActive(nSkillIDEffect == 3011001);
        objSkill2.SetActive(nSkillIDEffect == 3021001);
        objSkill3.SetActive(nSkillIDEffect == 3031001);
        objSkill4.SetActive(nSkillIDEffect == 3041001);
        timerSkill.Startup(3.0f);
    }

    private void OnTweenFinish() {
        objSkill1.SetActive(false);
        objSkill2.SetActive(false);
        objSkill3.SetActive(false);
        objSkill4.SetActive(false);
    }
}
