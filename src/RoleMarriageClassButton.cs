/*
 * A tab button in the fate list that shows a fate's name and a row of stars, or a "not active"
 * text. Setting data follows the GetNextFate chain for as long as each config satisfies condition
 * 0. The button therefore ends on the first unsatisfied stage, or on the last stage of the chain.
 * The stars shown are that stage's star count, minus one when it is unsatisfied. isSelect disables
 * the selected button and swaps its sprite; RoleMarriagePanel drives both properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleMarriageClassButton : MonoBehaviour
{
    UILabel txtButtonName;
	UILabel txtActiveState;
	
	ExTabButton tabButton;
	GameObject goFlagNew;
	GameObject goStarList;
    GameObject goMaxOneStar;
    CRoleFateComposeUnitConfig saveConfig;
    List<UISprite> starList = new List<UISprite>();
    
	// Use this for initialization
	void Awake()
	{
		txtButtonName =  transform.FindChild("txtName").GetComponent<UILabel>();
		txtActiveState =  transform.FindChild("txtState").GetComponent<UILabel>();

		goFlagNew = transform.FindChild("sprFlag").gameObject;
        goFlagNew.SetActive(false);

        goStarList = transform.FindChild("StarList").gameObject;
        // The object must have StarList/Star1 to Star5 as the star row and StarList/Star6 as a
        // separate marker for the special single-stage case.
        for (int i = 1; i <= 5; i++)
        {
            string starName = "StarList/Star" + i;
            UISprite sprStar = transform.FindChild(starName).GetComponent<UISprite>();
            starList.Add(sprStar);
        }
        goMaxOneStar = transform.FindChild("StarList/Star6").gameObject;
		tabButton = GetComponent<ExTabButton>();
	}
	
	public bool isSelect
	{
		set 
        {
            if (tabButton != null)
            {
                // The selected button is disabled, so clicking it again does nothing until another
                // button is chosen.
                tabButton.isEnabled = !value;
                tabButton.ChangeSpriteName(value ? "fy2" : "fy3");
            }
		}
	}
	public CRoleFateComposeUnitConfig data
	{
		get { return saveConfig; }
		set 
        {
            saveConfig = value;
            // Example: stars 1, 2 and 3, where 1 and 2 are satisfied and 3 is not. The loop stops
            // on stage 3 with extend1 false, so two stars show. If all three were satisfied, three
            // stars would show.
            CRoleFateComposeUnitConfig tConfig = saveConfig.GetNextFate();
            bool extend1 = saveConfig.isSatisfy(0);
            while( tConfig != null && extend1)
            {
                saveConfig = tConfig;
                tConfig = saveConfig.GetNextFate();
                extend1 = saveConfig.isSatisfy(0);
            }
            if (saveConfig != null)
            {
				txtButtonName.text = saveConfig.strName;
                int nStar = saveConfig.GetStar();
                if (!extend1)
                {
                    // An unsatisfied stage counts as not reached yet, so it contributes one star
                    // fewer.
                    nStar--;
                }
                if (nStar > 0)
                {
                    txtActiveState.text = string.Empty;
                    goStarList.SetActive(true);
                    for (int i = 0; i < starList.Count; i++)
                    {
                        if (i < nStar)
                        {
                            starList[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            starList[i].gameObject.SetActive(false);
                        }
                        // Hides the Star6 marker; the single-stage case below turns it back on.
                        goMaxOneStar.SetActive(false);
                    }
                }

                // A satisfied one-star fate with no next stage shows all five stars with another
                // sprite plus the Star6 marker, instead of a single star.
                if (nStar == 1 && saveConfig.nNext_id == 0 && extend1)
                {
                    txtActiveState.text = string.Empty;
                    goStarList.SetActive(true);
                    for (int i = 0; i < starList.Count; i++)
                    {
                        starList[i].gameObject.SetActive(true);
                        // This branch is the only place that changes the stars' sprite name.
                        starList[i].spriteName = "jdt2";
                        goMaxOneStar.SetActive(true);
                    }
                }

                // Zero stars means nothing is reached yet: the "not active" text replaces the star
                // row.
                if (nStar == 0)
                {
                    txtActiveState.text = CConfig.CString.GetStr("role_marriage_fate_no");
                    goStarList.SetActive(false);
                }
                goFlagNew.SetActive(false);
            }
            else
            {
                // With no config stored, every text and star is cleared.
                txtButtonName.text = string.Empty;
                txtActiveState.text = string.Empty;
                goFlagNew.SetActive(false);
                goStarList.SetActive(false);
                for (int i = 0; i < starList.Count; i++)
                {
                    starList[i].gameObject.SetActive(false);
                }
            }
		}
	}
}
