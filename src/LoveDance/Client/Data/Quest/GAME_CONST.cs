/*
 * Minimum model, scene and music IDs; all three equal 1.
 */
namespace LoveDance.Client.Data.Quest
{
    public enum GAME_CONST
    {
        //policy
        MIN_MODEL_ID = 1/*默认模型id*/,
        MIN_SCENE_ID = 1,
        MIN_MUSIC_ID = 1/*默认曲子*/,

    }

}
