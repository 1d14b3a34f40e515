/*
 * Spins an object about its local z axis, either this object or its parent. With any LoopType
 * other than loop, Start hands one turn to iTween. With loop, FixedUpdate turns the object at a
 * constant rate for as long as it runs. Start must run first, because it picks the object to turn
 * and sets the direction sign that both paths use.
 */
using UnityEngine;
using System.Collections;

public class CircularMovement : MonoBehaviour
{
    public GameObject RotateStartPos;
    /// <summary>
    /// Seconds per full 360° turn in loop mode, or the iTween duration otherwise. Because this
    /// field is named Time, it hides UnityEngine.Time, so the class name is written out where
    /// deltaTime is read.
    /// </summary>
    public float Time;
    public float RotateAngleZ;
    public bool RotatesAroundSelf = true;
    public bool movingClockwise = true;

    Transform myTransform;
    Hashtable transformHashtable = new Hashtable();
    public iTween.LoopType LoopType;
    public iTween.EaseType EaseType;
    GameObject rotatingGameObject;
    bool isLooping;
    int rotationModifier = 1;

    void Start()
    {
        if (!RotatesAroundSelf)
        {
            // Needs a parent; the child then moves around the parent's pivot as the parent turns.
            rotatingGameObject = transform.parent.gameObject;
        }
        else
        {
            rotatingGameObject = gameObject;
        }

        myTransform = rotatingGameObject.transform;
        if (LoopType != iTween.LoopType.loop)
        {
            initHashtableNonLoop();
            circularMovement();

        }
        else
        {
            initHashtableLoop();
            isLooping = true;
        }
    }

    void FixedUpdate()
    {
        if (isLooping)
        {
            // Turns 360 / Time degrees per second: Time = 4 gives 90° per second, about 1.8° per
            // 0.02 s physics step.
            myTransform.Rotate(Vector3.back * (360 / Time) * UnityEngine.Time.deltaTime * rotationModifier, Space.Self);
        }
    }

    void initHashtableLoop()
    {
        if (!movingClockwise)
        {
            RotateAngleZ *= -1;
        }
        else
            rotationModifier *= -1;
    }
    void initHashtableNonLoop()
    {
        if (!movingClockwise)
        {
            RotateAngleZ *= -1;
        }


        // iTween RotateBy reads amounts in whole turns, so degrees are divided by 360: 90 becomes
        // 0.25.
        transformHashtable.Add("z", RotateAngleZ / 360);
        transformHashtable.Add("time", Time);
        transformHashtable.Add("looptype", LoopType);
        transformHashtable.Add("easetype", EaseType);
    }

    public void dothis()
    {
    }

    void circularMovement()
    {
        iTween.RotateBy(rotatingGameObject, transformHashtable);
    }
}
