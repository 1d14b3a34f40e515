/*
 * Pushes this rigidbody toward the scene's Player with a force every physics step, but only
 * between calls to StartFollowing and StopFollowing. StopFollowing is ignored when
 * WillStopWhenOutOfRange is false.
 */
using UnityEngine;

public class FollowingMovement : MonoBehaviour
{
    public bool WillStopWhenOutOfRange = true;
    Transform thisTransform;
    public float Speed;
    Player myPlayer;
    Transform playerTransform;
    Rigidbody thisRigidBody;
    bool isFollowing;

    void Awake()
    {
    }

    void Start()
    {
        // Scaled once here, so the force per step is Speed × 1000 × deltaTime: Speed 2 at a 0.02 s
        // step gives 40.
        Speed = Speed * 1000;
        myPlayer = GameObject.FindObjectOfType(typeof(Player)) as Player;
        playerTransform = myPlayer.transform;
        thisTransform = transform;
        thisRigidBody = rigidbody;
    }

    void FixedUpdate()
    {
        if (isFollowing)
        {
            move();
        }
    }
    void move()
    {
        thisRigidBody.AddForce(getDirection() * Speed * UnityEngine.Time.deltaTime);
    }
    Vector2 getDirection()
    {
        // Returned as a Vector2, so the z difference is dropped and the push stays in the x-y
        // plane.
        return (playerTransform.position - thisTransform.position).normalized;
    }
    internal void StartFollowing()
    {
        this.isFollowing = true;
    }
    internal void StopFollowing()
    {
        if (WillStopWhenOutOfRange)
        {
            this.isFollowing = false;
        }
    }
}
