using UnityEngine;

public class Spikes : EnemyObject
{
    #region - - - - - - Set Values - - - - - -

    protected override void initValues()
    {
        
    }

    #endregion

    #region - - - - - - Push Player - - - - - -

    protected override void pushPlayer(GameObject colliderObject, Collision collision)
    {
        // Call the EnemyObject version, ill leave this method to overwrite in future if needed. fx you need special logic on certain enemies
        base.pushPlayer(collision.collider.gameObject, collision);
    }

    #endregion
}
