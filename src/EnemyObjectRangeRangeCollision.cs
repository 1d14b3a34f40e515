/*
 * Trigger volume on a child of an enemy that tells the parent's EnemyObject when the player enters
 * or leaves, driving hooks such as a Beetle's following.
 */
using UnityEngine;

public class EnemyObjectRangeRangeCollision : MonoBehaviour {

    #region - - - - - - Variables - - - - - -
    private EnemyObject parentEnemy;
    #endregion

    #region - - - - - - Init - - - - - -
    void Awake () {
        // Requires a parent object that carries an EnemyObject.
        parentEnemy = (EnemyObject)gameObject.transform.parent.gameObject.GetComponent(typeof(EnemyObject));
	}
	
	void Start () {
	
	}
	#endregion

    #region - - - - - - Trigger Methods - - - - - -
    void OnTriggerEnter(Collider newCollider)
    {
        if (newCollider.GetComponent(typeof(Player)) != null)
        {
            parentEnemy.ChildTriggerEntered();
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.GetComponent(typeof(Player)) != null)
        {
            parentEnemy.ChildTriggerExited();
        }
    }
    #endregion
}
