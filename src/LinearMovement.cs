/*
 * Moves an object back and forth between the positions of two marker objects using chained iTween
 * MoveTo tweens. Each call to move starts one leg, flips GoingToFirst, and names move as the
 * tween's completion callback, so legs repeat until IsMoving is false. The first leg's time is
 * scaled by how much of the path remains from the starting position. Optional sounds and a
 * particle notice mark the start of legs.
 */
using UnityEngine;
using System.Collections;

public class LinearMovement : MonoBehaviour
{
    public bool GiveMoveNotice;
    public ParticleEmitter NoticeEmitter;
    public GameObject GotoFirst;
    public GameObject GotoSecond;
    /// <summary>
    /// The markers are read once in Start as Vector2, so moving them later has no effect, and the
    /// tween sets only x and y.
    /// </summary>
    Vector2 vectorPosFirst;
    Vector2 vectorPosSecond;
    public float TimeToFirst;
    public float TimeToSecond;
    public float DelayAtFirst;
    public float DelayAtSecond;
    public float InitialDelay;
    float initialPercentageComplete;
    public bool GoingToFirst = true;
    public bool IsMoving = true;
    public bool OneShot = false;
    public iTween.EaseType EaseType = iTween.EaseType.linear;
    GameAudio myGameAudio;
    public MoveAudioClip[] AudioClips= new MoveAudioClip[3];

    Transform myTransform;
    GameObject thisGameObject;
    // Use this for initialization
    void Start()
    {
        myGameAudio = gameObject.GetComponent(typeof(GameAudio)) as GameAudio;
        myTransform = transform;
        thisGameObject = gameObject;
        if (GotoFirst != null)
        {
            vectorPosFirst = GotoFirst.transform.position;
        }

        if (GotoSecond != null)
        {
            vectorPosSecond = GotoSecond.transform.position;
        }

        if (GoingToFirst)
        {
            // Measures from the current position to the first leg's target. A ratio above 1 means
            // the object starts farther away than the full path length.
            initialPercentageComplete = calcInitialPercentageComplete(vectorPosFirst, vectorPosSecond);
        }
        else
        {
            initialPercentageComplete = calcInitialPercentageComplete(vectorPosSecond, vectorPosFirst);
        }
        
        if (IsMoving)
        {
            if (InitialDelay > 0)
            {
                StartCoroutine(WaitTillStartAnim(InitialDelay));
                
            }
            else
            {
                move();
            }
        }
    }
    IEnumerator WaitTillStartAnim(float _InitialDelay)
    {
        yield return new WaitForSeconds(_InitialDelay);
        move();
    }
    float calcInitialPercentageComplete(Vector2 _vectorPosFirst, Vector3 _vectorPosSecond)
    {
        //distance to goal total 50
        //distance to goal now 40
        //40/(50/100)=80%
        float goalDistance = Vector3.Distance(_vectorPosFirst, _vectorPosSecond);
        float distance = Vector3.Distance(myTransform.position, _vectorPosFirst);
        float actualPercentage = distance / (goalDistance / 100);
        return actualPercentage / 100;
    }
    
    void move()
    {
        // Checked on every completion callback, so StopMovement lets the current leg finish and
        // then ends the chain.
        if (IsMoving)
        {
            Hashtable tempHash = new Hashtable();

            if (GoingToFirst)
            {
                playImpactSound(GetClip(MoveAudioClip.AudioEnum.AudioAtPos2));
                tempHash.Add("x", vectorPosFirst.x);
                tempHash.Add("y", vectorPosFirst.y);
                // Only the first leg is shortened; resetting the value to 1 gives full durations
                // afterwards. With TimeToFirst 4 and 80% of the path left, the first leg takes 3.2
                // s.
                tempHash.Add("time", TimeToFirst * initialPercentageComplete);
                initialPercentageComplete = 1;
                // iTween waits this long before the leg begins, so DelayAtFirst is a pause at the
                // current end before heading to the first point.
                tempHash.Add("delay", DelayAtFirst);
                tempHash.Add("easeType", EaseType);
                // iTween calls move on this object when the leg ends, which starts the return leg.
                tempHash.Add("onComplete", "move");
                // The notice is tied to the delay before this leg, so it is given only on legs
                // toward the first point.
                if (GiveMoveNotice)
                    StartCoroutine(giveNoticeWaiter(DelayAtFirst));
            }
            else
            {
                playImpactSound(GetClip(MoveAudioClip.AudioEnum.AudioAtPos1));
                tempHash.Add("x", vectorPosSecond.x);
                tempHash.Add("y", vectorPosSecond.y);
                tempHash.Add("time", TimeToSecond * initialPercentageComplete);
                initialPercentageComplete = 1;
                tempHash.Add("delay", DelayAtSecond);
                tempHash.Add("easeType", EaseType);
                tempHash.Add("onComplete", "move");
            }


            // Flipped before the tween starts, so the completion call heads the other way.
            GoingToFirst = !GoingToFirst;

            iTween.MoveTo(thisGameObject, tempHash);
        }
    }

    IEnumerator giveNoticeWaiter(float delay)
    {
        int threshold = 1;
        // Delays under 1 s give no notice. With delay 3 the notice fires at 2 s, one second before
        // the leg starts, and emission stops at about 2.45 s.
        if (delay >= threshold)
        {
            yield return new WaitForSeconds(delay-threshold);
            giveNotice();
            yield return new WaitForSeconds(0.45f);
            NoticeEmitter.emit = false;
        }

    }

    private void giveNotice()
    {
        playImpactSound(GetClip(MoveAudioClip.AudioEnum.AudioNotice));
        NoticeEmitter.Emit();
    }

    MoveAudioClip GetClip(MoveAudioClip.AudioEnum audioEnum)
    {
        // Returns the first clip tagged with the requested kind, or null if there is none;
        // playImpactSound treats null as silence.
        foreach (MoveAudioClip _clip in AudioClips)
        {
            if (_clip.Audio == audioEnum)
            {
                return _clip;
            }
        }
        return null;

    }

    void playImpactSound(MoveAudioClip clipToPlay)
    {
        // Plays only clips that exist and are flagged active.
        if (clipToPlay!=null && clipToPlay.isActive)
        {
            myGameAudio.PlayAudio(clipToPlay.myAudioClip, false, false, Vector3.zero, false);
        }
    }

    void switchGoal()
    {
        this.GoingToFirst = !GoingToFirst;
    }
    bool checkGoalReached(Vector2 goalPos)
    {
        // Uses exact equality on x and y, so this is true only when the object sits exactly on the
        // goal.
        if ((Vector2)myTransform.position == goalPos)
        {
            GoingToFirst = !GoingToFirst;
            return true;
        }
        return false;
    }
    public void StopMovement()
    {
        this.IsMoving = false;
    }
    public void StartMovement()
    {
        // Starts the next leg at once; after the first leg, every leg runs at full duration.
        this.IsMoving = true;
        move();
    }
}
