/*
 * Camera behaviour that pitches the camera to viewAngle on Awake, applies background color, field
 * of view, fog and ambient light given as 0-255 channels, and shakes the camera vertically through
 * iTween. Fog and ambient light go to the global RenderSettings, so they affect the whole scene
 * and not just this camera.
 */
using UnityEngine;

/// <summary>
/// Stage camrea.
/// </summary>
public class CStageCamrea : MonoBehaviour {
	/// <summary>
	/// Channels are kept in 0-255 and divided by 255 when they are applied, so the defaults give
	/// opaque black.
	/// </summary>
	private float m_backgroundColorR = 0;
	private float m_backgroundColorG = 0;
	private float m_backgroundColorB = 0;
	private float m_backgroundColorAlpha = 255;

  private float m_fogColorR = 0;
  private float m_fogColorG = 0;
  private float m_fogColorB = 0;
  private float m_fogColorAlpha = 255;

  public static float DEFAULT_DISTANCE = 4.0f;
    public static float DEFAULT_VIEW_ANGLE = 60;
  public static float DEFAULT_VIEW_ROTATE = 0;

  public float rotateSpeed = 1.0f;
  public float distance = DEFAULT_DISTANCE;
  public float viewAngle = DEFAULT_VIEW_ANGLE;
  public float yViewRotate = DEFAULT_VIEW_ROTATE;
  protected bool m_isShaking = false;
  /// <summary>
  /// While this is false, Shake returns at once.
  /// </summary>
  protected bool m_canShakeing = true;
  
  private Camera m_camera = null;

  private void ResetShaking() {
  	m_isShaking = false;
  }

	public void Awake() {
    m_camera = GetComponent<Camera>();
    if (m_camera != null) {
      m_camera.backgroundColor = new Color(m_backgroundColorR/255f, m_backgroundColorG/255f, m_backgroundColorB/255f, m_backgroundColorAlpha/255f);
    }

    // Keeps the current yaw, sets the pitch to viewAngle and zeroes the roll.
    transform.rotation = Quaternion.Euler(viewAngle, transform.rotation.eulerAngles.y, 0);
  }

  public void Shake(int scale) {
    if (!m_canShakeing) {
      return;
    }
    if (scale > 0) {
      m_isShaking = true;
      // The offset is applied on Y only; for example, a scale of 50 gives an offset of 0.5, and a
      // scale of zero or less does nothing.
      float offset = scale * 0.01f;
      iTween.ShakePosition(gameObject, new Vector3(0, offset, 0), CStageDefine.SHAKE_SCREEN_TIME);
      // Each shake schedules its own ResetShaking, so with overlapping shakes the first timer
      // clears m_isShaking while a later shake may still be running.
      Invoke("ResetShaking", CStageDefine.SHAKE_SCREEN_TIME);
    }
  }

  /// <summary>
  /// Only clears the flag; any iTween motion already started keeps running.
  /// </summary>
  public void ClearShake() {
    ResetShaking();
  }

	public void SetBackgroundColor(float r, float g, float b, float alpha) {
	  m_backgroundColorR = r;
	  m_backgroundColorG = g;
	  m_backgroundColorB = b;
	  m_backgroundColorAlpha = alpha;
	  
	  if (m_camera != null) {
	    // The values are stored even without a camera, but they are only applied here when one was
	    // found in Awake.
	    m_camera.backgroundColor = new Color(m_backgroundColorR/255f, m_backgroundColorG/255f, m_backgroundColorB/255f, m_backgroundColorAlpha/255f);
	  }
	}

	public void SetFieldOfView(float value) {
	  if (m_camera != null) {
          m_camera.fieldOfView = value;
	  }
	}

  public void SetFog(float start, float end, float r, float g, float b, float alpha) {
    // Linear fog is enabled only when both distances are positive; any other pair turns fog off
    // and leaves the color unchanged.
    if ((start > 0) && (end > 0)) {
      RenderSettings.fog = true;
      RenderSettings.fogMode = FogMode.Linear;
      RenderSettings.fogStartDistance = start;
      RenderSettings.fogEndDistance = end;
      RenderSettings.fogColor = new Color(r/255f, g/255f, b/255f, alpha/255f);
    } else {
      RenderSettings.fog = false;
    }
  }

  public void SetAmbientLight(float r, float g, float b, float alpha) {
  	// All four channels are scaled from 0-255 to 0-1, so 255 maps to 1.
  	RenderSettings.ambientLight = new Color(r/255f, g/255f, b/255f, alpha/255f);
  }
}
