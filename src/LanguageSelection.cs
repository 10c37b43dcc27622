/*
 * Fills an NGUI popup list with Localization's known languages and selects the current one. When
 * the selection changes, the chosen value is written back to Localization.language.
 */
using UnityEngine;

/// <summary>
/// Language selection helper class.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Awake() { mList = GetComponent<UIPopupList>(); Refresh(); }

    void Start()
    {
        EventDelegate.Add(mList.onChange, delegate() 
        {
            // UIPopupList.current is the list raising the change, so its value is the newly picked
            // language.
            Localization.language = UIPopupList.current.value;
        });
    }

    /// <summary>
    /// Refresh the drop-down list.
    /// </summary>

    public void Refresh()
    {
        if (mList != null && Localization.knownLanguages != null)
        {
            // The list is cleared first so that repeated refreshes do not duplicate entries.
            mList.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);

            mList.value = Localization.language;
        }
    }
}
