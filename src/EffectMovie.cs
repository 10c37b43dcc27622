/*
 * Plays a frame animation on an NGUI UISprite by switching its spriteName to
 * "<prefix>_<zero-padded frame>" at a fixed rate. Awake takes the prefix and the digit count from
 * the sprite name set on the sprite. Update advances frames on a timer, and the public methods
 * jump, start or stop playback within firstFrame..totalFrames.
 */
using UnityEngine;

public class EffectMovie : MonoBehaviour {
	public int frameRate = 30;
	public bool autoStart = true;
	public bool loop = true;
	
	public int firstFrame = 0;
	public int totalFrames = 0;
	
	private UISprite uiSprite;
	private bool	m_isRunMovie = false;
	private float 	m_movSpeed;
	private int     m_nowFrame = 0;
	
	private float nextFire = 0;
	
	string movieName=string.Empty;
	int serilKeyword = 3;
	
	// Use this for initialization
	void Awake () {
		uiSprite = gameObject.GetComponent<UISprite>();
		if(uiSprite != null)
		{
			if(uiSprite.spriteName != null)
			{
				movieName = uiSprite.spriteName;
				// The starting sprite name must contain '_'. For example "fire_0003" gives
				// movieName "fire" and serilKeyword 9 - 4 - 1 = 4 digits.
				movieName = movieName.Substring(0, movieName.LastIndexOf('_'));
				serilKeyword = uiSprite.spriteName.Length - movieName.Length - 1;
			}
			m_isRunMovie = autoStart;
			m_nowFrame = firstFrame;
			// Seconds per frame, so 30 fps gives about 0.033 s.
			m_movSpeed = 1.0f / frameRate;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_isRunMovie == true)
		{
			if(m_nowFrame <= totalFrames)
			{
				if(Time.time > nextFire)
				{
					nextFire = Time.time + m_movSpeed;

					SetFrame(m_nowFrame);
					
					m_nowFrame ++;
					// Past the last frame, loop wraps back to firstFrame. Otherwise playback
					// stops, the first frame is shown and the whole object is deactivated.
					if(m_nowFrame > totalFrames)
					{
						if(loop == true)
						{
							m_nowFrame = firstFrame;
						}
						else
						{
							m_isRunMovie = false;
							SetFrame(firstFrame);
							this.gameObject.SetActive(false);
						}
					}
				}
			}
			else
			{
				m_nowFrame = 0;
			}
		}
	}
	
	void SetFrame(int nFrame){
		// Pads with zeros on the left and keeps the last serilKeyword characters, so frame 7 with
		// 4 digits gives "0007".
		string s = "0000000000000"+nFrame;
		string frame = movieName+"_"+s.Substring(s.Length-serilKeyword,serilKeyword);
		uiSprite.spriteName = frame;
	}
	
	public void play(){
		autoStart = true;
		m_isRunMovie = true;
	}
	public void stop(){
		autoStart = false;
		m_isRunMovie = false;
	}
	public void gotoAndPlay(int nFrame){
		// Clamped into firstFrame..totalFrames. The frame is drawn on the next timed Update step.
		m_nowFrame = nFrame < this.firstFrame? this.firstFrame : nFrame > this.totalFrames? this.totalFrames:nFrame;
		m_isRunMovie = true;
	}
	public void gotoAndStop(int nFrame){
		m_isRunMovie = false;
		m_nowFrame = nFrame < this.firstFrame? this.firstFrame : nFrame > this.totalFrames? this.totalFrames : nFrame;
		SetFrame(m_nowFrame);
	}
	
	public int currentFrame
	{
		get
		{
			return m_nowFrame;
		}
		set
		{
			m_nowFrame = value < this.firstFrame? this.firstFrame : value>this.totalFrames? this.totalFrames:value;
			SetFrame(m_nowFrame);
			
		}
	}
	
}
