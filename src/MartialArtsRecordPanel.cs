/*
 * Displays the player's league history as a list of rows in a scroll view. Awake wires both close
 * handlers, hides the row template after recording its position, subscribes to two GameWorld
 * events and then deactivates the panel. When "LoadUIComplete" names this panel's UI id, it asks
 * CData.martialArts to query the history. The "strLeagueHistory" event then delivers the list,
 * shows the panel and builds one row per entry. Closing destroys the panel through CUIManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;


public class MartialArtsRecordPanel : MonoBehaviour {

	private UIScrollView m_scrollView;
	private MartialArtsRecordItem m_recordItem;

	/// <summary>
	/// Replaced wholesale by each "strLeagueHistory" event rather than merged with earlier entries.
	/// </summary>
	private List<stLeagueHistory> m_lstHistory = new List<stLeagueHistory>();

	/// <summary>
	/// Local position of the hidden template, used as the origin for every row.
	/// </summary>
	private Vector3 BasePos = Vector3.zero;

	// Use this for initialization
	void Awake () 
	{
		ExButton btn = transform.FindChild("btnClose").GetComponent<ExButton>();
		btn.onClick.Add(new EventDelegate(Close));

		m_scrollView = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
		m_recordItem = transform.FindChild("ScrollView/Item").GetComponent<MartialArtsRecordItem>();
		// The template is hidden so that only clones are visible.
		m_recordItem.gameObject.SetActive(false);
		BasePos = m_recordItem.transform.localPosition;

		GameObject bg = transform.FindChild("bg").gameObject;
		UIEventListener.Get(bg).onClick = OnClose;
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.Regist("strLeagueHistory", OnUpdateInfo);

		// The panel is deactivated only after the events are registered, so it stays subscribed
		// while hidden.
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.UnRegist("strLeagueHistory", OnUpdateInfo);
	}

	private object  OnLoadUIComplete (params object[] objs)
	{
		int ptid = EventDispatcher.GetParamValue<int> (0, objs);	
		// "LoadUIComplete" is raised for every UI, so ids other than this panel's are ignored.
		if (ptid != CUIIDDefine.UI_MARTIALARTS_RECORD_PANEL)
			return null;
		CData.martialArts.QueryLeagueHistory ();
		return null;
	}

	private object OnUpdateInfo(params object[] objs)
	{
		m_lstHistory = EventDispatcher.GetParamValue<List<stLeagueHistory>> (0, objs);
		gameObject.SetActive (true);
		ShowRecord ();
		return null;
	}

	void OnClose(GameObject go)
	{
		Close ();
	}

	void Close()
	{
		CUIManager.singleton.DestroyUI (gameObject,false);
	}

	void ShowRecord()
	{
		for(int i=0; i<m_lstHistory.Count; i++)
		{
			MartialArtsRecordItem newItem = NGUITools.AddChild(m_scrollView.gameObject,m_recordItem.gameObject).GetComponent<MartialArtsRecordItem>();
			newItem.gameObject.SetActive(true);
			// Rows stack upward from the template: row 0 sits at BasePos.y and row 2 at BasePos.y
			// + 260. The two-argument Vector3 constructor sets z to 0.
			newItem.transform.localPosition = new Vector3(BasePos.x, BasePos.y + i * 130);
			newItem.SetRecord(m_lstHistory[i]);
		}
		// Called after all rows are added so the scroll view recomputes its bounds.
		m_scrollView.ResetPosition ();
	}
}
