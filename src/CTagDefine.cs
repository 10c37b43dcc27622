/// <summary>
/// Holds constant tag names for object lookup: scene water, sceneT4M2, sceneT4M4, stage and
/// family-stage effects, the main camera, and the game joystick.
/// </summary>
public class CTagDefine
{
    public const string TAG_SCENE_WATER = "sceneWater";
    public const string TAG_SCENE_T4M2 = "sceneT4M2";
    public const string TAG_SCENE_T4M4 = "sceneT4M4";
    public const string TAG_STAGE_EFFECT = "stageEffect";

    public const string TAG_FAMILY_STAGE_FIRE_EFFECT = "familyStageFireEffect";
    public const string TAG_FAMILY_STAGE_BOSS_EFFECT = "familyStageBossEffect";

    public const string TAG_MAIN_CAMERA = "MainCamera";

    public const string TAG_GAME_JOYSTICK = "Joystick";
}
