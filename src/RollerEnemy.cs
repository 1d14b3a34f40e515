/*
 * Enemy with no setup of its own; touching it pushes the player through the shared EnemyObject
 * handling.
 */
using UnityEngine;

public class RollerEnemy : EnemyObject
{
    #region - - - - - - Init Values - - - - - -
    protected override void initValues()
    {
    }
    #endregion

    #region - - - - - - Push Player - - - - - -

    protected override void pushPlayer(GameObject colliderObject, Collision collision)
    {
        base.pushPlayer(collision.collider.gameObject, collision);
    }
    #endregion
}
