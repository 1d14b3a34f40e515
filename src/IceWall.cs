/*
 * Wall that breaks when a listed collectable hits it with an impact of 1 or more; breaking moves
 * its two colliders to the NoCollision layer rather than removing the object.
 */
using UnityEngine;

public class IceWall : Destructable
{
    public GameObject topCo;
    public GameObject butCo;
    protected override void initValues()
    {
        destroyAtValue = 1;
    }

    protected override void DestroyChildCollider()
    {
        topCo.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.NoCollision.ToString());
        butCo.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.NoCollision.ToString());
    }
}
