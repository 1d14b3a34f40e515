/*
 * Load-scene button whose target scene comes from a level enum, with Self meaning reload the
 * currently loaded level.
 */
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/Load Scene Button Inherited")]
class UIBtnLoadSceneInherited : UIBtnLoadScene
{
    public GameEnums.LevelEnum LevelEnumToLoad = GameEnums.LevelEnum.Self;

    protected override void Awake()
    {
        base.Awake();

        if (LevelEnumToLoad == GameEnums.LevelEnum.Self)
        {
            scene = Application.loadedLevelName;
        }
        else
        {
            // The enum member's name is used as the scene name.
            scene = LevelEnumToLoad.ToString();
        }
    }
}
