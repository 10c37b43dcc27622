/*
 * Base stage behaviour that shared stage subclasses build on: it swaps shaders on scene objects by
 * tag, turns joystick input into SetControlMove calls, and optionally reports a measured frame
 * rate. SetJoystick has to find the joystick before CheckJoystickControl does anything. GetFPS
 * falls back to a constant until StartFPS has attached a CStageFPS.
 */
using System;
using UnityEngine;

/// <summary>
/// Stage prototypes. Base class and parts of this class are virtual, reserving interface for
/// different Stages which derive from this class.
/// </summary>
public class CStage : MonoBehaviour {
    public static Vector3 DISAPPEAR_POS = new Vector3(5000, 10000, 10000);
    public static Vector3 CAMERA_DISAPPEAR_POS = new Vector3(20000, 10000, 20000);

    protected CJoystick m_joystick =null;
    private bool m_joystickTouched = false;
    private CStageFPS m_fps = null;

    protected void SetSceneShader() {
        // Every failure is swallowed: an exception stops the remaining swaps, including later
        // tags, without any report.
        try {
            GameObject[] sceneWaterList = GameObject.FindGameObjectsWithTag("sceneWater");
            for (int i = 0; i < sceneWaterList.Length; ++i) {
                // Passing true also collects renderers on inactive children, and reading
                // render.material gives each renderer its own material instance before its shader
                // is replaced.
                Renderer[] renders = sceneWaterList[i].transform.GetComponentsInChildren<Renderer>(true);
                foreach (Renderer render in renders) {   
                    render.material.shader = Shader.Find("EWater/Reflective/EasyWater");
                }
            }

            sceneWaterList = GameObject.FindGameObjectsWithTag("sceneT4M2");
            for (int i = 0; i < sceneWaterList.Length; ++i) {
                Renderer[] renders = sceneWaterList[i].transform.GetComponentsInChildren<Renderer>(true);
                foreach (Renderer render in renders) {   
                    render.material.shader = Shader.Find("T4MShaders/ShaderModel2/Diffuse/T4M 2 Textures");
                }
            }
            
            sceneWaterList = GameObject.FindGameObjectsWithTag("sceneT4M4");
            for (int i = 0; i < sceneWaterList.Length; ++i) {
                Renderer[] renders = sceneWaterList[i].transform.GetComponentsInChildren<Renderer>(true);
                foreach (Renderer render in renders) {   
                    render.material.shader = Shader.Find("T4MShaders/ShaderModel2/Diffuse/T4M 4 Textures");
                }
            }
        } catch (Exception) {}    
    }

    protected void SetJoystick() {
        // The lookup runs only while no joystick is cached, so repeated calls are cheap; if no
        // object is tagged "Joystick", the field stays null and control checks do nothing.
        if (m_joystick == null) {
            GameObject joystick = GameObject.FindGameObjectWithTag("Joystick");
            if (joystick != null) {
                m_joystick = joystick.GetComponent<CJoystick>();
            }
        }
    }

    protected void CheckJoystickControl() {
        if (m_joystick != null) {
            if (m_joystick.tapCount > 0) {
                // This latch ensures that a single SetControlMove(0, 0) is sent when the touch
                // ends, instead of a zero move on every call while the joystick is idle.
                m_joystickTouched = true;

                float joystickX = m_joystick.position.x;
                float joystickY = m_joystick.position.y;
                SetControlMove(joystickX, joystickY);
            } else if (m_joystickTouched) {
                m_joystickTouched = false;
                SetControlMove(0, 0);
            }
        }
    }

    /// <summary>
    /// A no-op here; subclasses override it to act on the joystick position, and it gets (0, 0) on
    /// release.
    /// </summary>
    public virtual void SetControlMove(float joystickX, float joystickY) {}

    public void StartFPS() {
        // Each call adds another CStageFPS component, and only the latest one is kept in m_fps.
        m_fps = gameObject.AddComponent<CStageFPS>();
    }

    public float GetFPS() {
        if (m_fps != null) {
            return m_fps.GetFPS();
        }
        // Until StartFPS has run, the fight frame-rate constant is reported in place of a measured
        // value.
        return CStageDefine.FRAME_RATE_FIGHT;
    }
}
