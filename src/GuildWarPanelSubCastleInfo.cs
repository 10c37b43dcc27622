/*
 * Shows a detail popup for one castle on the guild war map: its name, level, owner, challenge
 * count and top three challengers, plus a declare-war button, a join button or a tip explaining
 * why neither applies. A castle ID arrives through the show-castle event, and the panel activates,
 * queries the server for that castle and draws at once from cached data. The single-castle reply
 * event then redraws the panel, but only while it is active. Declaring war goes through a
 * confirmation dialog, and the declare-war event re-queries all castles, clears the map selection
 * and hides the panel.
 */
using UnityEngine;

public class GuildWarPanelSubCastleInfo : MonoBehaviour
{
        /// <summary>
        /// Horizontal gap, in the same units as the scaled castle X, kept between the castle marker
        /// and the near edge of the info box in UpdateInfoPosition.
        /// </summary>
        const int CASTLE_ITEM_WIDTH = 100;
        /// <summary>
        /// Castle currently shown; 0 means none, and most handlers skip their work when it is 0.
        /// </summary>
        int m_nCastleID = 0;
        /// <summary>
        /// Local Y of the info box, captured once in CreateUI; UpdateInfoPosition only moves X and
        /// reuses this Y.
        /// </summary>
        float m_nInfoPosY = 0;
        UIWidget m_widgetInfo;
        UILabel m_labelName;
        UILabel m_labelLevel;
        UILabel m_labelGuild;
        UILabel m_labelChallengeNum;
        UILabel m_labelSelf;
        UILabel m_labelTip;

        ExButton m_btnChallenge;
        ExButton m_btnJoin;
        UILabel m_labelBtnChallenge;

        /// <summary>
        /// Slots for the top three challenging guilds; index n binds to LabelGuild_{n+1} and to
        /// entry n of the castle data's wanted-corps array.
        /// </summary>
        UILabel[] m_arrTopGuildName = new UILabel[3];
        UILabel[] m_arrTopGuildForce = new UILabel[3];
        
        /// <summary>
        /// Set at the start of CreateUI so the lazy call in UpdateUI does not bind the widgets a
        /// second time.
        /// </summary>
        bool m_bCreateUI = false;

        /// <summary>
        /// Widgets are bound before the object is deactivated. The handlers are registered on the
        /// global dispatcher, so they keep receiving events while the panel is hidden, and
        /// OnEventShowCastleInfo is what reactivates it.
        /// </summary>
        void Awake()
        {
            if (false == m_bCreateUI)
            {
                CreateUI();
            }
            CloseMe();
            EventDispatcher.GameWorld.Regist("event_show_castle_info", OnEventShowCastleInfo);

            
            EventDispatcher.GameWorld.Regist("event_corps_declare_war", OnEventDeclareWar);
            EventDispatcher.GameWorld.Regist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
        }

        /// <summary>
        /// Unregisters the same three handlers so the dispatcher stops calling into a destroyed
        /// component.
        /// </summary>
        void OnDestroy()
        {
            EventDispatcher.GameWorld.UnRegist("event_show_castle_info", OnEventShowCastleInfo); 
            EventDispatcher.GameWorld.UnRegist("event_corps_declare_war", OnEventDeclareWar); 
            EventDispatcher.GameWorld.UnRegist("event_query_single_corps_single_castles_list_info", OnEventQuerySingleCastle);
        }



        void CreateUI()
        {
            m_bCreateUI = true;
            Utils.AttachComponentByPath<UIWidget>(ref m_widgetInfo, this.transform, "Info", false, true);
            Utils.AttachComponentByPath<UILabel>(ref m_labelName, this.transform, "Info/CityInfo/LabelName", false, true);
            Utils.AttachComponentByPath<UILabel>(ref m_labelLevel, this.transform, "Info/CityInfo/LabelLevel", false, true);
            Utils.AttachComponentByPath<UILabel>(ref m_labelGuild, this.transform, "Info/CityInfo/LabelGuild", false, true);
            Utils.AttachComponentByPath<UILabel>(ref m_labelChallengeNum, this.transform, "Info/CityInfo/LabelChallengeNum", false, true);
            Utils.AttachComponentByPath<UILabel>(ref m_labelSelf, this.transform, "Info/LabelSelf", false, true);
            Utils.AttachComponentByPath<UILabel>(ref m_labelTip, this.transform, "Info/LabelTip", false, true);
            Utils.AttachComponentByPath<ExButton>(ref m_btnChallenge, this.transform, "Info/BtnChallenge", false, true);
            Utils.AttachComponentByPath<UILabel>(ref m_labelBtnChallenge, this.transform, "Info/BtnChallenge/Label", false, true);

            Utils.AttachComponentByPath<ExButton>(ref m_btnJoin, this.transform, "Info/BtnJoin", false, true);
            Utils.UIOnClick(this.gameObject, "Info/BtnJoin", OnClickBtnJoin);

            // Join starts hidden; UpdateUI shows it only while the activity is open, for the
            // player's own or targeted castle.
            m_btnJoin.gameObject.SetActive(false);

            for (int n = 0; n < 3; ++n)
            {
                string strNamePath = string.Format("Info/CorpsInfo/LabelGuild_{0}", n + 1);
                string strForcePath = string.Format("Info/CorpsInfo/LabelGuild_{0}/LabelForce", n + 1);
                Utils.AttachComponentByPath<UILabel>(ref m_arrTopGuildName[n], this.transform, strNamePath, false, true);
                Utils.AttachComponentByPath<UILabel>(ref m_arrTopGuildForce[n], this.transform, strForcePath, false, true);
            }


            Utils.UIOnClick(this.gameObject, "BtnClose", OnClickBtnClose);
            Utils.UIOnClick(this.gameObject, "Info/BtnChallenge", OnClickBtnChallenge);
            m_nInfoPosY = m_widgetInfo.transform.localPosition.y;
        }

        void CloseMe()
        {
            Utils.SetActiveSafety(this.gameObject, false);
        }

        void OnClickBtnClose(GameObject go)
        {
            // Selection 0 tells every castle item with a nonzero ID to drop its highlight.
            EventDispatcher.GameWorld.DispatchEvent("event_select_castle_item", 0);
            CloseMe();
        }

        /// <summary>
        /// While the activity is open, this picks which joint panel to open. A nonzero occupy flag
        /// is passed through as is; otherwise it passes 1 when this castle is the guild's declared
        /// target and 2 when it is the guild's own castle. In every other case, including a closed
        /// activity, the click only hides this panel.
        /// </summary>
        void OnClickBtnJoin(GameObject go)
        {
			if ( CData.guildwar.CheckGuildWarActivityOpen() )
			{
	            if (CData.guildwar.ucGuildWarOccupyFlag != 0)
	            {
	                EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_joint_panel", (int)CData.guildwar.ucGuildWarOccupyFlag);
	                return;
	            }

	            if (CData.guildwar.nCorpTargetCastleID != 0 && CData.guildwar.nCorpTargetCastleID == m_nCastleID)
	            {
	                EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_joint_panel", 1);
	                return;
	            }
				
	            if (CData.guildwar.nCorpCastleID != 0 && CData.guildwar.nCorpCastleID == m_nCastleID)
	            {
	                EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_joint_panel", 2);
	                return;
	            }
			}
			

            Utils.SetActiveSafety(this.gameObject, false);
        }



        /// <summary>
        /// UpdateUI sets gray mode while the activity is open, so a gray click only shows the
        /// already-started tip. Otherwise, for a known castle with a config entry, a confirmation
        /// names the castle and OK calls GuildDeclareWar; the result arrives later as the
        /// declare-war event.
        /// </summary>
        void OnClickBtnChallenge(GameObject go)
        {
            if (m_btnChallenge.isGrayModel == false)
            {
                if (m_nCastleID != 0)
                {
                    CCorpsCastleUnitConfig config = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(m_nCastleID);
                    if (config != null)
                    {
                        string strTitle = CConfig.CString.GetStr("comm_prompt");
                        string strContent = CConfig.CString.FormatStr("guild_war_declare_war_confirm", config.strName);

                        CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strContent,
                            delegate()
                            {
                                CData.guildwar.GuildDeclareWar(m_nCastleID);
                            },
                        null);
                    }
                }
            }
            else
            {
                CUIPanelContral.ShowTipByKey("guild_war_is_beginning");
            }
        }

        

        /// <summary>
        /// Runs after a declaration: it refreshes this castle and the whole map from the server,
        /// clears item highlights and hides the panel. Because the panel is then inactive,
        /// OnEventQuerySingleCastle skips the single-castle reply.
        /// </summary>
        object OnEventDeclareWar(params object[] objs)
        {
            CData.guildwar.QuerySingleCorpsCastleInfo(m_nCastleID);
            CData.guildwar.QueryAllCorpsCastleInfo();
            EventDispatcher.GameWorld.DispatchEvent("event_select_castle_item", 0);
            CloseMe();
            return null;
        }

        object OnEventQuerySingleCastle(params object[] objs)
        {
            // Replies can arrive after the panel has closed; redrawing is skipped then and happens
            // on the next show instead.
            if (this.gameObject.activeInHierarchy)
            {
                UpdateUI();
            }
            return null;
        }



        /// <summary>
        /// Parameter 0 is the castle ID, and an ID of 0 leaves the panel untouched. When cached
        /// data exists, a fresh query is sent and the panel is drawn from the cache right away.
        /// Without cached data the panel opens still showing its previous contents, and no query is
        /// sent.
        /// </summary>
        object OnEventShowCastleInfo(params object[] objs)
        {
            m_nCastleID = EventDispatcher.GetParamValue<int>(0, objs);
            if (m_nCastleID != 0)
            {
                Utils.SetActiveSafety(this.gameObject, true);

                CCorpsCastleUnitData data = CData.guildwar.GetCorpsCastleUnitData(m_nCastleID);
                if (data != null)
                {
                    CData.guildwar.QuerySingleCorpsCastleInfo(m_nCastleID);
                    UpdateUI();
                }
            }
            return null;
        }

        

        /// <summary>
        /// Draws the castle from its config (name, level, position) and its live data (owner,
        /// challengers, buttons). Button rules, in order: on its own castle a guild sees Join
        /// during the activity; only corps positions 1 and 2 may declare; a guild with a pending
        /// target can only join that target; a guild with no castle may challenge level-1 castles;
        /// a guild holding a castle may challenge that castle's front castle, or any level-1 castle
        /// when its own is level 1.
        /// </summary>
        void UpdateUI()
        {
            if (false == m_bCreateUI)
            {
                CreateUI();
            }

            if (m_nCastleID != 0)
            {
                CCorpsCastleUnitConfig configCastle = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(m_nCastleID);
                if (configCastle != null)
                {
                    m_labelName.text = configCastle.strName;
                    m_labelLevel.text = CConfig.CorpsCastle.GetCastleLevelText(configCastle.nLevel);
                    // Config X is stored scaled by 1000; castle items and links use the same
                    // factor, so the popup lines up with its marker.
                    UpdateInfoPosition(configCastle.nX * 0.001f);
                }

                CCorpsCastleUnitData data = CData.guildwar.GetCorpsCastleUnitData(m_nCastleID);
                if (data != null)
                {
                    if (data.n64CorpsID != 0)
                    {
                        // Green for the player's own guild and red for any other; the color tag is
                        // passed to FormatString together with the name.
                        string strColor = (data.n64CorpsID == CData.playerInfo.nCorpsID) ? "[a2ff00]" : "[ff3131]";
                        m_labelGuild.text = Utils.FormatString(strColor, data.strCorpName);
                    }
                    else
                    {
                        m_labelGuild.text = CConfig.CString.GetStr("comm_key_no");
                    }

                    
                    m_labelChallengeNum.text = data.nWantedAmount.ToString();



                    for (int n = 0; n < 3; ++n)
                    {
                       

						// Assumes the wanted-corps array has at least three entries. An empty name
						// marks an unused slot: the name shows the no-value string, and the force
						// label is hidden through alpha rather than deactivated.
						if (string.IsNullOrEmpty(data.arrayWantedCorps[ n ].strWantedCorpName) == false)
                        {
                            m_arrTopGuildName[ n ].text = data.arrayWantedCorps[ n ].strWantedCorpName;
                            m_arrTopGuildForce[ n ].text = data.arrayWantedCorps[ n ].nBattleForce.ToString();
							
							m_arrTopGuildForce[ n ].alpha = 1;
						}
						else
						{							
							m_arrTopGuildName[ n ].text = CConfig.CString.GetStr("comm_key_no");							
							m_arrTopGuildForce[ n ].alpha = 0;
						}
                    }

                    // Join is hidden first so each branch below only has to turn it on.
                    Utils.SetActiveSafety<ExButton>(m_btnJoin, false);

                    // Also true when the castle has no owner and the player has no guild, since
                    // both IDs are then 0.
                    if (data.n64CorpsID == CData.playerInfo.nCorpsID)
                    {
                        m_labelSelf.alpha = 1.0f;
                        m_labelTip.alpha = 0.0f;
                        Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);

						// During the activity, the own-castle label gives way to the Join button.
						if ( CData.guildwar.CheckGuildWarActivityOpen() )
						{	
							m_labelSelf.alpha = 0.0f;
                            Utils.SetActiveSafety<ExButton>(m_btnJoin, true);

						}

                    }
                    else
                    {
                        m_labelSelf.alpha = 0.0f;
                        m_labelTip.alpha = 0.0f;
                        int nPosition = CData.corps.GetMyPosition();
                        // Only these two positions reach the declare-war logic; any other value
                        // gets the not-leader tip.
                        if (nPosition == 1 || nPosition == 2)
                        {
                            //设置按钮
                            if (CData.guildwar.nCorpTargetCastleID == 0)
                            {
                                // With no castle held and no target, only level-1 castles can be
                                // challenged, and the button is gray while the activity is open;
                                // other castles show the level-one tip.
                                if (CData.guildwar.nCorpCastleID == 0)
                                {
                                    if (configCastle != null && configCastle.nLevel == 1)
                                    {
                                        Utils.SetActiveSafety<ExButton>(m_btnChallenge, true);
                                        if(CData.guildwar.CheckGuildWarActivityOpen())
                                        {
                                            m_btnChallenge.isGrayModel = true;
                                        }
                                        else
                                        {
                                            m_btnChallenge.isGrayModel = false;
                                        }
                                    }
                                    else
                                    {
                                        m_labelTip.alpha = 1.0f;
                                        m_labelTip.text = CConfig.CString.GetStr("guild_war_can_not_declare_war_level_one");
                                        Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);
                                    }
                                }
                                else
                                {
                                    //判断选择的城堡，是否是公会已占领城堡的下一级
                                    CCorpsCastleUnitConfig configCorpsCastle = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CData.guildwar.nCorpCastleID);
                                    if (configCorpsCastle != null)
                                    {
                                        // The held castle's front castle can be challenged.
                                        if (configCorpsCastle.nFrontCastleID == m_nCastleID)
                                        {
                                            Utils.SetActiveSafety<ExButton>(m_btnChallenge, true);
                                            m_btnChallenge.isGrayModel = CData.guildwar.CheckGuildWarActivityOpen();
                                        }
                                        else if (configCorpsCastle.nLevel == 1 && configCastle != null && configCastle.nLevel == 1)
                                        {
                                            // A guild holding a level-1 castle may also challenge
                                            // any other level-1 castle.
                                            Utils.SetActiveSafety<ExButton>(m_btnChallenge, true);
                                            m_btnChallenge.isGrayModel = CData.guildwar.CheckGuildWarActivityOpen();
                                        }
                                        else if (configCorpsCastle.nFrontCastleID == 0)
                                        {
                                            // A held castle whose front ID is 0 allows no further
                                            // challenge, so the low-level tip is shown.
                                            m_labelTip.alpha = 1.0f;
                                            m_labelTip.text = CConfig.CString.GetStr("guild_war_can_not_declare_war_low_level");
                                            Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);
                                        }
                                        else if(configCastle != null && configCastle.nFrontCastleID == CData.guildwar.nCorpCastleID)
                                        {
                                            // A castle whose front is the held castle lies behind
                                            // it and gets the same low-level tip.
                                            m_labelTip.alpha = 1.0f;
                                            m_labelTip.text = CConfig.CString.GetStr("guild_war_can_not_declare_war_low_level");
                                            Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);
                                        }
                                        else
                                        {
                                            // Any other castle gets a tip naming the held castle's
                                            // front castle, which is the one that could be
                                            // challenged.
                                            m_labelTip.alpha = 1.0f;
                                            CCorpsCastleUnitConfig configFront = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(configCorpsCastle.nFrontCastleID);
                                            if (configFront != null)
                                            {
                                                m_labelTip.text = CConfig.CString.FormatStr("guild_war_can_not_declare_war_beside", configFront.strName);
                                            }
                                            Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);
                                        }
                                    }
                                    else
                                    {
                                        Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);
                                    }
                                }
                            }
                            else
                            {
                                m_labelTip.alpha = 1.0f;
                                // A declared target blocks every other declaration; on the target
                                // itself, Join replaces the tip during the activity.
                                if (m_nCastleID == CData.guildwar.nCorpTargetCastleID)
                                {
                                    m_labelTip.text = CConfig.CString.GetStr("guild_war_has_declare_war");
                                    Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);

									if ( CData.guildwar.CheckGuildWarActivityOpen() )
									{
										m_labelSelf.alpha = 0.0f;
				                    	m_labelTip.alpha = 0.0f;
	                            		Utils.SetActiveSafety<ExButton>(m_btnJoin, true);
									}
                                }
                                else
                                {
                                    // Castles other than the target get a tip naming the current
                                    // target.
                                    CCorpsCastleUnitConfig configCorpsCastle = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CData.guildwar.nCorpTargetCastleID);
                                    if (configCorpsCastle != null)
                                    {
                                        m_labelTip.text = CConfig.CString.FormatStr("guild_war_can_not_declare_war_one_time", configCorpsCastle.strName);
                                    }
                                    Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);
                                }
                            }
                        }
                        else
                        {
                            m_labelTip.alpha = 1.0f;
                            m_labelTip.text = CConfig.CString.GetStr("guild_war_can_not_declare_war_not_leader");
                            Utils.SetActiveSafety<ExButton>(m_btnChallenge, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the box beside the castle: to the right by CASTLE_ITEM_WIDTH plus half its width,
        /// flipped to the left when it would pass the right edge, then clamped into [halfWidth,
        /// total - halfWidth]. With width 300, total 1280 and castleX 1100, the right-hand spot of
        /// 1350 exceeds 1130, so X becomes 850.
        /// </summary>
        void UpdateInfoPosition(float castleX)
        {
            float halfWidth = m_widgetInfo.width * 0.5f;
            // The BtnClose widget's width serves as the total width. If that widget is not found
            // the total stays 1, and the two clamps then end at 1 - halfWidth.
            int nTotalWidth = 1;
            UIWidget widgetCurveInfo = Utils.FindChildComponentByPath<UIWidget>(this.gameObject, "BtnClose", true);
            if (widgetCurveInfo != null)
            {
                nTotalWidth = widgetCurveInfo.width;
            }
            

            float finalX = castleX + (CASTLE_ITEM_WIDTH + halfWidth);
            if (finalX > (nTotalWidth - halfWidth))
            {
                finalX = castleX - (CASTLE_ITEM_WIDTH + halfWidth);
            }
            

            if (finalX < halfWidth)
            {
                finalX = halfWidth;
            }

            // Applied after the lower clamp, so when the box is wider than the total, this bound
            // wins.
            if (finalX > (nTotalWidth - halfWidth))
            {
                finalX = (nTotalWidth - halfWidth);
            }


            m_widgetInfo.transform.localPosition = new Vector3(finalX, m_nInfoPosY, 0);
        }
}
