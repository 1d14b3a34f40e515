/*
 * Enemy that, when isFollowing is set, starts and stops a FollowingMovement on the same object as
 * the player enters and leaves its range trigger; otherwise it only pushes the player like any
 * EnemyObject.
 */
using UnityEngine;

public class Beetle : EnemyObject
{
    #region - - - - - - Variables - - - - - -
    public bool isFollowing;

    private FollowingMovement myMovementScript;
    #endregion

    #region - - - - - - Init Values - - - - - -
    protected override void initValues()
    {
        // Runs from EnemyObject.Awake, so isFollowing must already be set in the Inspector for the
        // movement script to be fetched.
        if (isFollowing)
        {
            myMovementScript = (FollowingMovement)gameObject.GetComponent(typeof(FollowingMovement));
        }
    }
    #endregion

    #region - - - - - - Push Player - - - - - -

    protected override void pushPlayer(GameObject colliderObject, Collision collision)
    {
        base.pushPlayer(collision.collider.gameObject, collision);
    }
    #endregion

    #region - - - - - - Child Inherit Methods - - - - - -
    internal override void ChildTriggerEntered()
    {
        if (isFollowing)
        {
            myMovementScript.StartFollowing();
        }
    }

    internal override void ChildTriggerExited()
    {
        if (isFollowing)
        {
            myMovementScript.StopFollowing();
        }
    }
    #endregion
}
