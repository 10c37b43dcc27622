/*
 * A box whose "tick" child is toggled by SetAward; Awake hides the whole object until another
 * script activates it.
 */
using UnityEngine;

public class MidasBox : MonoBehaviour {

    public int nIndex = 0;
    public int nTime = 0;

    private GameObject m_goSelect;

	// Use this for initialization
	void Awake () 
    {
        m_goSelect = transform.FindChild("tick").gameObject;
        gameObject.SetActive(false);
	}

    public void SetAward(bool isAward)
    {
        m_goSelect.SetActive(isAward);
    }
}
