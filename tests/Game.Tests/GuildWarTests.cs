// Guild-war jobs (jobs/11-guild-war.md), each from the shared logged-in city as a user runs it,
// answered by the game-server stand-in's guild war (stubs/GameServer/GuildWar.cs). Each test goes
// back to the city's normal view with its panels closed.
using Player;
using Xunit;

[Collection("City")]
public class GuildWarTests
{
    const string Hud = "MainHUDMainPanel(Clone)";
    const string Rank = "CorpBattleScoreRankPanel(Clone)/PanelMain/";
    const string Cell = "ScoreList/GameObject/0/0/";

    // Job 18: the world view's ranking button; the resource war's guild and player pages, then the
    // guild war's castle holders (dict_corp_war.csv names, the server's castle list) and player scores.
    [Fact]
    public void SeeGuildWarAndResourceWarRankings()
    {
        Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMain"));
        Assert.True(Script.Run(new[]
        {
            "tap " + Hud + "/TopRightContainer/World/btnBattleScoreRank",
            "wait CorpBattleScoreRankPanel",
            "frames 30",
        }));
        string res = Script.Show(Rank + "RankList/CorpResBossCorps");
        Assert.Contains("txtDayInfo: Resource war: guild scores", res);
        Assert.Contains("txtCorpName: [ffa800]Wei", res);
        Assert.Contains("txtScore: [ffa800]3200", res);
        Assert.True(Script.Tap(Rank + "ButtonList/CorpResBossButtons/BtnPlayerInfo"));
        Script.Frames(10);
        Assert.Contains("txtUserName: [ffa800]XuChu", Script.Show(Rank + "RankList/CorpResBossPlayer"));

        Assert.True(Script.Tap(Rank + "ButtonList/BtnCorpBattleTotal"));
        Script.Frames(10);
        Assert.Equal(3, CData.guildwar.GetCorpsCastleList().Count);
        string castles = Script.Show(Rank + "RankList/CorpBattleCorps");
        Assert.Contains("txtDayInfo: Castles and the guilds holding them", castles);
        Assert.Contains(Cell + "txtCityName: [ffa800]", castles);
        Assert.True(Script.Tap(Rank + "ButtonList/CorpBattleButtons/BtnPlayerInfo"));
        Script.Frames(10);
        string players = Script.Show(Rank + "RankList/CorpBattlePlayer");
        Assert.Contains("txtUserName: [ffa800]ZhangFei", players);
        Assert.Contains("txtKills: [ffa800]12", players);

        Assert.True(Script.Tap(Rank + "sprTitle/btnClose"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        Assert.True(Script.Tap(Hud + "/BottomRightContainer/BtnMainWorld"));
        Assert.Equal(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL, CSceneManager.singleton.GetHUDModelType());
    }
}
