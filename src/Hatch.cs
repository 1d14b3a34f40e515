/*
 * Collectable that never plays the base damage sound and instead plays a Drag sound when it
 * collides with anything other than the player.
 */
using System;
using UnityEngine;

public class Hatch : Collectable
{
    #region - - - - - - Variables - - - - - -
    private GameObject playerGameObject;
    private int localInteractRange = 5;
    #endregion

    #region - - - - - - Init Values - - - - - -
    protected override void initValues()
    {
        // Works because Collectable.Start assigns myPlayer before it calls initValues.
        playerGameObject = myPlayer.gameObject;
        CanDoDamage = false;
        affectableEnemyArray = new Type[0];
        interactRange = localInteractRange;
    }
    #endregion

    #region - - - - - - Collision Detection - - - - - -
    protected override void CallChildCollision(Collision newCollision)
    {
        RollerCollectable collectable = (RollerCollectable)newCollision.gameObject.GetComponent(typeof(RollerCollectable));
        // Rollers play the Drag sound, and so does every other object except the player.
        if (collectable != null)
        {
            myGameAudio.PlayAudio(GameAudio.soundTypeEnum.Drag, false, false, transform.position, false);
        }
        else if (newCollision.gameObject != playerGameObject)
        {
            myGameAudio.PlayAudio(GameAudio.soundTypeEnum.Drag, false, false, transform.position, false);
        }
    }

    #endregion
}
