/*
 * Collectable whose impacts can affect Beetle enemies and break IceWall objects; minSum stays 0,
 * so any collision may play its damage sound.
 */
using System;
using UnityEngine;

public class Rock : Collectable
{
    #region - - - - - - Variables - - - - - -
    private int localInteractRange = 5;
    #endregion

    #region - - - - - - Init Values - - - - - -
    protected override void initValues()
    {
        affectableEnemyArray = new Type[1];
        affectableEnemyArray[0] = typeof(Beetle);

        affectableObjectArray = new Type[1];
        affectableObjectArray[0] = typeof(IceWall);

        interactRange = localInteractRange;
    }
    #endregion
}
