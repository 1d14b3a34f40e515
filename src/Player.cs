/*
 * Player drives the player avatar. Awake registers it with the shared spawn controller, Move turns
 * input into rigidbody force and movement animation, and FixedUpdate eases an orthographic camera
 * toward a size chosen by speed. Two flags set the phase: WaitingToSpawn blocks force until a
 * spawn coroutine clears it, and isGameOver, set on level completion, switches the camera to a
 * fixed zoom and tweens the body to a target. TakeHit either spends a shield and grants timed
 * invulnerability on a separate layer, or moves the player to a dead layer and schedules a respawn
 * at the last checkpoint or at the spawn position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {
  //Public variables
  public Camera myCamera;
    /// <summary>
    /// When this is set before Start, through SetInitialSpawn, the first spawn tweens in from this
    /// checkpoint. Otherwise the plain spawn wait runs. respawn also overwrites it.
    /// </summary>
    private Checkpoint SpawnCheckpoint;

    //private variables
    private Rigidbody thisRigidbody;
    private Transform thisTransform;
    private SpawnController thisSpawnController;
    private CheckpointController checkpointcontroller;
    private BackgroundController myBackgroundController;
    private bool isInteracting = false;
    /// <summary>
    /// Counts shield layers: AddShield sets it to 2 with a dual shield and to 1 without. HasShield
    /// and HasFullShield read it.
    /// </summary>
    private int shieldNum = 0;
    public MeshRenderer ShieldObjectRenderer;
    public MeshRenderer SnailRenderer;
    public TrailRenderer RainbowTrail;
    public PackedSprite SnailPackedSprite;
    public PackedSprite ShieldPackedSprite;
    public GameAudio MyGameAudio;

    private bool isInvulnerable = false;
  /// <summary>
  /// initialCamSize and initialMaxCamSize are the active clamp range for zoom driven by speed, and
  /// camera zones change them. origCameraSize and maxCamSize are the defaults they reset to.
  /// lastCamSize is the start point of each Lerp.
  /// </summary>
  private float initialCamSize;
  private float initialMaxCamSize;
  private float lastCamSize;

  private bool isInWindArea;

  private float mySpeed = 7000f;
  private float invulnerableTime = 2.0f;
  private float camSizeResponsivenes = 1.5f;
  private float origCameraSize = 17f;
  private float maxCamSize = 20f;
  /// <summary>
  /// Scales input force per axis, only while isInWindArea is set. (1, 1) leaves the force
  /// unchanged.
  /// </summary>
  private Vector2 directionModifier = new Vector2(1, 1); 
  
  /// <summary>
  /// Starts true, so no force is applied and the camera eases to origCameraSize until a spawn
  /// coroutine clears it.
  /// </summary>
  private bool WaitingToSpawn = true;

  private AnimSet.OrientationEnum lastOrientation = AnimSet.OrientationEnum.None;

  void Awake() {
    setGravity();
    if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.IPadPlayer) {
      isIpad = true;
      SetIpadZoom();
    } else {
        Debug.Log("ITS NOT iOS");
        isIpad = false;
    }
    // Copies the defaults, or the iOS values that SetIpadZoom just set, into the active clamp
    // range.
    initialCamSize = origCameraSize;
    initialMaxCamSize = maxCamSize;
    // Resets time scale and a 0.02 s physics step, so the scene starts at normal speed whatever
    // earlier values were.
    Time.timeScale = 1.0f;
    Time.fixedDeltaTime = 0.02f;
    lastCamSize = initialCamSize;
    thisSpawnController = SpawnController.ThisSpawnController;
    myBackgroundController = thisSpawnController.BackgroundControllerObject;
    checkpointcontroller = thisSpawnController.CheckpointControllerObject;
    thisSpawnController.Register(this);
  }

  void setGravity() {
    Debug.Log("SetGravity");

    Physics.gravity = new Vector3(0, -9.82f, 0);

  }

  /// <summary>
  /// Raises the defaults from 17 to 25 (max 20 to 30) and the game-over zoom from 12 to 25. It also
  /// rewrites the active range, so the change takes effect at once.
  /// </summary>
  public void SetIpadZoom() {
    isIpad = true;
    origCameraSize = 25f;
    lastCamSize = origCameraSize;
    maxCamSize = 30f;
    gameOverZoomValue = 25f;
    initialCamSize = origCameraSize;
    initialMaxCamSize = maxCamSize;
  }

  private ScoreController myScoreController;

    private bool isGameOver = false;
    private float clampedSpeed;
    private float newSize;
    private GameEnums.GiftEnum[] gifts;

	// Use this for initialization
	void Start () {
    Time.timeScale = 1.0f;
    
    myScoreController = thisSpawnController.ScoreControllerObject;
    thisRigidbody = rigidbody;
    thisTransform = transform;
    // The checkpoint path waits 1.5 s before tweening in. The plain path waits 0.5 s, then 1 s,
    // and adds no shield.
    if(SpawnCheckpoint == null) {
      StartCoroutine(SpawnAnimWait(1.0f, false));
    } else {
      StartCoroutine(SpawnAnimFromCheckpoint(1.5f));
    }
    GameStateController gsc = FindObjectOfType(typeof(GameStateController)) as GameStateController;

    // gifts may be null. The super state grants what SetSuperHarry(true) does, and a Magneto gift
    // only grants magnetism.
    gifts = gsc.GetGiftDict();
    if(gsc.GetSuperHarryState()) { //check for superharry
      isMagnetic = true;
      hasDualShield = true;
      RainbowTrail.gameObject.active = true;
      RainbowTrail.enabled = true;
      // 7000 becomes 8050.
      mySpeed *= 1.15f;
    }
    else if(gifts != null) {// to check for magnet
      foreach(GameEnums.GiftEnum gift in gifts) {
        if(gift == GameEnums.GiftEnum.Magneto) {
          isMagnetic = true;
        }
      }
    }

    GameStateController.NewLevelLoaded();
      
	}

    void FixedUpdate() {
        //re-evaluate the camera size
        if(WaitingToSpawn) {
            newSize = Mathf.Lerp(lastCamSize, origCameraSize, Time.deltaTime);
            setCamSize(newSize);
        } else if(!isGameOver) {
            // Speed times 1.5, clamped to the active range. With the defaults, a speed of 10 gives
            // 15, which is raised to 17; a speed of 20 gives 30, which is capped at 20.
            clampedSpeed = Mathf.Clamp(thisRigidbody.velocity.magnitude * 1.5f, initialCamSize, initialMaxCamSize);
            // Inside FixedUpdate, Time.deltaTime is the fixed step, 0.02, so each step closes
            // about 0.0133 of the gap.
            newSize = Mathf.Lerp(lastCamSize, clampedSpeed, Time.deltaTime / camSizeResponsivenes);
            setCamSize(newSize);
        }else {
            // Eases toward 12, or 25 after SetIpadZoom.
            newSize = Mathf.Lerp(lastCamSize, gameOverZoomValue, Time.deltaTime);
            setCamSize(newSize);
        }

        if (isInWindArea) {
            // moveVector is the displacement between the last two Move calls.
            AnimController.Instance.CheckAndPlayAnimInWind(SnailPackedSprite, thisTransform.position, moveVector);
        }        
    }

  private void setCamSize(float newSize) {
    myCamera.orthographicSize = newSize;
    // Storing the applied size keeps the next Lerp continuous from where the camera actually is.
    lastCamSize = newSize;
  }

  void OnCollisionEnter(Collision collisionObj)
  {
      if (!isGameOver) { 
        AnimController.Instance.PlayPlayerEventAnim(SnailPackedSprite, thisTransform.position, collisionObj);
      }
  }

    void OnCollisionExit() {
        // While the Interacting animation plays, the exit waits 0.3 s. If OnCollisionStay sets
        // isColliding again in that time, the current animation is kept.
        if (!WaitingToSpawn && AnimController.Instance.CurrentAnimEvent == GameEnums.AnimEventEnum.Interacting) {
            StartCoroutine(DelayCollisionExit(0.3f));

        } else {
            isColliding = false;
        }
  }

  /// <summary>
  /// Clears isColliding at once. Only if nothing set it back during the wait does it reset
  /// orientation and switch to Fly.
  /// </summary>
  private IEnumerator<WaitForSeconds> DelayCollisionExit(float timeToWait) {
      isColliding = false;
      yield return new WaitForSeconds(timeToWait);
      if (!isColliding) {
          lastOrientation = AnimSet.OrientationEnum.None;
          AnimController.Instance.CurrentAnimEvent = GameEnums.AnimEventEnum.Fly;
      }
  }

  void OnCollisionStay(Collision collisionObj)
  {
      if (!isGameOver) {
          // The return value of CheckAndPlayAnim also suppresses the orientation animations in
          // Move while it is true.
          isColliding = AnimController.Instance.CheckAndPlayAnim(SnailPackedSprite, thisTransform.position, collisionObj);
      }
      else {
          // After game over, every physics step in contact starts another delayed exit.
          StartCoroutine(DelayCollisionExit(0.4f));
      }
  }

  private bool isMagnetic = false;
  private bool hasDualShield = false;
  private Vector3 oldPos;

  private bool isColliding = false;

  Vector3 moveVector;//use this for the special wind anims

  private Vector2 attemptedDirection;

  /// <summary>
  /// Records the raw direction for checkSphereCollision, then scales it by speed and step. For
  /// example, (1, 0) at 0.02 s gives 7000 × 0.02 = 140 force units.
  /// </summary>
  internal void Move(Vector2 direction) {
        attemptedDirection = direction;

        moveVector = thisTransform.position - oldPos;//sets a vector
        direction *= (mySpeed * Time.deltaTime);

        if(!isColliding) {
            float angle;
            AnimSet.OrientationEnum orientation = AnimController.getOrientation(oldPos, thisTransform.position, out angle);
            if(orientation != lastOrientation) {
                // Flies if the avatar moved at least 0.4 since the last call, or at least 0.1 when
                // coming from None. Otherwise it falls back to Idle and resets orientation so the
                // next change replays.
                if((moveVector.magnitude >= 0.4f) || (moveVector.magnitude >= 0.1f && lastOrientation == AnimSet.OrientationEnum.None)) {
                    AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.AnimEventEnum.Fly, orientation);
                    lastOrientation = orientation;
                }
                else {
                    AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Idle);
                    lastOrientation = AnimSet.OrientationEnum.None;
                }
            }
        }


        // Force applies only while alive and spawned. oldPos and the backgrounds still update on
        // every call.
        if(!isGameOver && !WaitingToSpawn) {
            if(isInWindArea) {
                // Example: a force of (140, 140) with modifier (0.5, 1) becomes (70, 140).
                Vector2 v2Force = new Vector2(direction.x * directionModifier.x, direction.y * directionModifier.y);
                thisRigidbody.AddForce(v2Force);
            } else {
                thisRigidbody.AddForce(direction);
            }
        }
        oldPos = thisTransform.position;
        myBackgroundController.MoveBackgrounds(thisTransform.position);
    }

  internal void TakeHit(Vector2 direction) {
    // Hits during invulnerability are ignored. A shield absorbs the hit and starts
    // invulnerability. Without a shield, the player dies only while alive and spawned.
    if(!isInvulnerable) {
      if(HasShield) {
        makeInvulnerable(true);
        removeShield();
        doSoundAndScoreOnHit(GameAudio.soundTypeEnum.TakeDamage);
        AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Hurt);
      } else if (!isGameOver && !WaitingToSpawn) { 
        // The dead layer and WaitingToSpawn stop force and further deaths until respawn runs 2 s
        // later.
        gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.PlayerDead.ToString());
        AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Death);
        doSoundAndScoreOnHit(GameAudio.soundTypeEnum.PlayerDie);
        WaitingToSpawn = true;
        float timeToWait = 2.0f;
        StartCoroutine(WaitToSpawn(timeToWait));
      }
    }
  }

    private void doSoundAndScoreOnHit(GameAudio.soundTypeEnum audioToPlay) {
        myScoreController.HitTaken();
        MyGameAudio.PlayAudio(audioToPlay, false, false, thisTransform.position, false);
    }

    private IEnumerator<WaitForSeconds> WaitToSpawn(float timeToWait) {
    yield return new WaitForSeconds(timeToWait);
    respawn();
  }

  /// <summary>
  /// Places the player at SpawnStart on the dead layer, waits, then tweens x and y to SpawnEnd over
  /// 1 s with the collider as a trigger. After the tween it restores the Player layer, waits 0.1 s,
  /// re-enables physics and collision, hands back control and adds a shield.
  /// </summary>
  private IEnumerator<WaitForSeconds> SpawnAnimFromCheckpoint(float WaitTime) {
    Debug.Log("MOVE FROM CHECKPOINT");
    Vector3 startPos = SpawnCheckpoint.SpawnStart.position;
    Vector3 endPos = SpawnCheckpoint.SpawnEnd.position;
    gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.PlayerDead.ToString());
    thisTransform.position = startPos;
    yield return new WaitForSeconds(WaitTime);
    float moveTime = 1.0f;
    Hashtable tweenMoveHashtable = new Hashtable();
    iTween.EaseType EaseType = iTween.EaseType.easeInOutQuad;
    collider.isTrigger = true;
    tweenMoveHashtable.Add("x", endPos.x);
    tweenMoveHashtable.Add("y", endPos.y);
    tweenMoveHashtable.Add("time", moveTime);
    tweenMoveHashtable.Add("easeType", EaseType);
    iTween.MoveTo(gameObject, tweenMoveHashtable);
    yield return new WaitForSeconds(moveTime);

    gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.Player.ToString());
    // Resetting oldPos stops the next Move from reading the whole tween as one frame of movement.
    oldPos = thisTransform.position;
    yield return new WaitForSeconds(0.1f);
    thisRigidbody.isKinematic = false;
    collider.isTrigger = false;
    WaitingToSpawn = false;
    AddShield();
  }
  
  /// <summary>
  /// Control returns 0.5 s plus timeToWait after the start. The shield is added only when addShield
  /// is true.
  /// </summary>
  private IEnumerator<WaitForSeconds> SpawnAnimWait(float timeToWait, bool addShield) {
    yield return new WaitForSeconds(0.5f);
      MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.PlayerSpawn, false, false, Vector3.zero, true);
      AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Spawn);
    gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.Player.ToString());
    if(addShield) {
      AddShield();
    }
    yield return new WaitForSeconds(timeToWait);
    WaitingToSpawn = false;

    if (hasDualShield && addShield) {
        yield return new WaitForSeconds(1f);
        AnimController.Instance.PlayAnim(ShieldPackedSprite, GameEnums.OtherAnims.DoubleShield);
    }
  }

  private void respawn() {
    // Prefers the last checkpoint. Otherwise it uses the spawn position with z dropped to 0
    // through the Vector2 conversion.
    SpawnCheckpoint = checkpointcontroller.GetLastCheckpoint();
    if(SpawnCheckpoint != null) {
      float timeToWait = 1.0f;
      StartCoroutine(SpawnAnimFromCheckpoint(timeToWait));
    } else {
      Vector3 spawnPoint = checkpointcontroller.GetSpawnPosition();
      thisTransform.position = new Vector2(spawnPoint.x, spawnPoint.y);
      float timeToWait = 1.0f;
      StartCoroutine(SpawnAnimWait(timeToWait, false));
    }
  }

  /// <summary>
  /// true moves the player to the PlayerInvulnerable layer and starts the timer. false plays Idle
  /// and returns the player to the Player layer.
  /// </summary>
  private void makeInvulnerable(bool shouldBeInvulnerable) {
    if(shouldBeInvulnerable) {
      isInvulnerable = true;

      gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.PlayerInvulnerable.ToString());
      StartCoroutine(waitForInvulnerable());
    } else {
      isInvulnerable = false;
      
      AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Idle);
      gameObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.Player.ToString());
    }
  }

  internal void EnterCheckpoint()
  {
  }
  /// <summary>
  /// Only called when HasShield is true, so the count stays at 0 or above. If a dual shield still
  /// has one layer left, its spawn animation replays after 0.1 s.
  /// </summary>
  private void removeShield() {
    AnimController.Instance.PlayAnim(ShieldPackedSprite, GameEnums.OtherAnims.ShieldDie);
    myScoreController.ShieldLost();
    shieldNum--;
    if (shieldNum > 0) {
        StartCoroutine(SpawnSecondaryShield(0.1f));
    }
  }

  /// <summary>
  /// Sets the count rather than adding to it, so repeated calls do not stack shields.
  /// </summary>
  public void AddShield() {
    AnimController.Instance.PlayAnim(ShieldPackedSprite, GameEnums.OtherAnims.ShieldSpawn);

      if (hasDualShield) {
          shieldNum = 2;
          StartCoroutine(SpawnRainbowShield(0.75f));
      }
      else {
          shieldNum = 1; 
      }
  }

  private IEnumerator<WaitForSeconds> SpawnSecondaryShield(float timeToWait) {
      yield return new WaitForSeconds(timeToWait);
      AnimController.Instance.PlayAnim(ShieldPackedSprite, GameEnums.OtherAnims.ShieldSpawn);
  }

  private IEnumerator<WaitForSeconds> SpawnRainbowShield(float timeToWait) {
      yield return new WaitForSeconds(timeToWait);
      AnimController.Instance.PlayAnim(ShieldPackedSprite, GameEnums.OtherAnims.DoubleShield);
  }

  public bool IsInteracting {
    get {return isInteracting;}
  }

  /// <summary>
  /// After 2 s the player returns to the Player layer. If the sphere collider then overlaps walls
  /// or enemy objects, checkSphereCollision decides whether the player is still inside an enemy and
  /// must take the hit.
  /// </summary>
  private IEnumerator<WaitForSeconds> waitForInvulnerable() {
    yield return new WaitForSeconds(invulnerableTime);
    makeInvulnerable(false);
    SphereCollider playerCollider = GetComponent<SphereCollider>();
    LayerMask layermask = new LayerMask();
    layermask.value = 1 << LayerMask.NameToLayer(GameEnums.LayerEnum.Walls.ToString()) | 
                      1 << LayerMask.NameToLayer(GameEnums.LayerEnum.EnemyObjects.ToString());

    if(Physics.CheckSphere(thisTransform.position + playerCollider.center, playerCollider.radius, layermask)) {
      checkSphereCollision(layermask, playerCollider);
    }
  }

  private void checkSphereCollision(LayerMask layermask, SphereCollider playerCollider) {
    RaycastHit[] hits;
    // Starts 5 units behind the player along the last attempted direction and sweeps 10 units,
    // covering 5 units on either side. The first hit carrying an EnemyObject calls TakeHit.
    hits = Physics.SphereCastAll(thisTransform.position + playerCollider.center - (Vector3)attemptedDirection.normalized * 5,
                                playerCollider.radius, 
                                attemptedDirection.normalized,
                                10, 
                                layermask);

    foreach(RaycastHit hit in hits) {
      if(hit.collider.gameObject.GetComponent<EnemyObject>()) {
        TakeHit(-attemptedDirection);
        break;
      }
    }
  }

  internal void SetControlsInWind(bool _isInWindArea, Vector2 _directionModifier) {
    // Leaving wind resets orientation, so Move replays a directional animation on the next change.
    directionModifier = _directionModifier;
    isInWindArea = _isInWindArea;
    if(_isInWindArea) {
        AnimController.Instance.PlayPlayerWindAnim(SnailPackedSprite, thisTransform.position, moveVector);
    } else {
        lastOrientation = AnimSet.OrientationEnum.None;
    }
  }

  public bool HasFullShield {
      get {
          // A dual shield is full at 2 or more, and a single shield only at exactly 1. For
          // example, dual with 1 left gives false here while HasShield is true.
          if((hasDualShield && shieldNum >= 2) || (!hasDualShield && shieldNum == 1)) {
              return true;
          }

          return false;
      }
  }

    public bool HasShield {
        get {
            if (shieldNum >= 1) { 
                return true;
            }
      
            return false;
        }
  }

    internal void DoLevelComplete(Vector3 goToPos, float WaitTime, LevelCompleteFinal lvlScript) {

        // Both overloads start the end-of-level animation and the same tween, and differ only in
        // the script type.
        StartCoroutine(PlayEndOfLevelAnim(WaitTime, lvlScript));
        DoLevelCompleteHelper(goToPos, WaitTime);
    }
    internal void DoLevelComplete(Vector3 goToPos, float WaitTime, LevelComplete lvlScript) {

        StartCoroutine(PlayEndOfLevelAnim(WaitTime, lvlScript));
        DoLevelCompleteHelper(goToPos, WaitTime);
    }


    private void DoLevelCompleteHelper(Vector3 goToPos, float WaitTime) {
        // isGameOver switches the camera to game-over zoom and stops force and collision
        // animations. Kinematic mode keeps physics from fighting the tween, which lasts WaitTime:
        // the same delay the animation waits before Pickup.
        isGameOver = true;
        Hashtable tweenHash = new Hashtable();
        iTween.EaseType easeType = iTween.EaseType.easeOutSine;

        thisRigidbody.isKinematic = true;

        tweenHash.Add("x", goToPos.x);
        tweenHash.Add("y", goToPos.y);
        tweenHash.Add("time", WaitTime);
        tweenHash.Add("easeType", easeType);

        iTween.MoveTo(gameObject, tweenHash);
    }

    /// <summary>
    /// Timeline: wait WaitTime, Pickup, then 0.7 s later destroy the cage and emit both particle
    /// systems. After another 1 s, play Happy and free every prisoner sprite.
    /// </summary>
    private IEnumerator<WaitForSeconds> PlayEndOfLevelAnim(float WaitTime, LevelCompleteFinal lvlCompleteFinalScript) {
        yield return new WaitForSeconds(WaitTime);
        AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Pickup);
        yield return new WaitForSeconds(0.7f);
        lvlCompleteFinalScript.DestroyCage();
        lvlCompleteFinalScript.PlayCageDestroySound();
        lvlCompleteFinalScript.Particles.emit = true;
        lvlCompleteFinalScript.Particles2.emit = true;

        yield return new WaitForSeconds(1f);
        AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Happy);

        foreach (PackedSprite ps in lvlCompleteFinalScript.PrisonerSprites) {
            ps.PlayAnim(GameEnums.OtherAnims.Free.ToString());
        }
    }

    /// <summary>
    /// Same timeline as the other overload, but frees a single prisoner sprite.
    /// </summary>
    private IEnumerator<WaitForSeconds> PlayEndOfLevelAnim(float WaitTime, LevelComplete lvlCompleteScript) {
        yield return new WaitForSeconds(WaitTime);
        AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Pickup);
        yield return new WaitForSeconds(0.7f);
        lvlCompleteScript.DestroyCage();
        lvlCompleteScript.PlayCageDestroySound();
        lvlCompleteScript.Particles.emit = true;
        lvlCompleteScript.Particles2.emit = true;

        yield return new WaitForSeconds(1f);
        AnimController.Instance.PlayAnim(SnailPackedSprite, GameEnums.PlayerAnimEnum.Happy);
            lvlCompleteScript.PrisonerSprite.PlayAnim(GameEnums.OtherAnims.Free.ToString());
    }

    public bool IsMagnetic {
        get {
            return isMagnetic;
        }
    }

  internal void EnterCameraZone(int ZoomValue) {
    // Pins both ends of the clamp to one value, so zoom no longer follows speed. On iOS, a zone of
    // 20 becomes 25.
    if(isIpad) {
        ZoomValue += 5;
    }
    initialMaxCamSize = ZoomValue;
    initialCamSize = ZoomValue;
  }

  internal void ResetCameraZone() {
    // Restores the defaults, which are the iOS ones if SetIpadZoom ran.
    initialMaxCamSize = maxCamSize;
    initialCamSize = origCameraSize;
  }

  internal void ResetOrientation() {
      lastOrientation = AnimSet.OrientationEnum.None;
  }

  /// <summary>
  /// Affects the first spawn only if it runs before Start.
  /// </summary>
  internal void SetInitialSpawn(Checkpoint _startCheckpoint) {
      SpawnCheckpoint = _startCheckpoint;
  }

  private float gameOverZoomValue = 12f;
  private bool isIpad = false;
  /// <summary>
  /// true multiplies the current speed by 1.15, for example 7000 to 8050. false sets it back to
  /// exactly 7000.
  /// </summary>
  internal void SetSuperHarry(bool ShouldBeSuperHarry) {
      if(ShouldBeSuperHarry) {
          isMagnetic = true;
          hasDualShield = true;
          RainbowTrail.gameObject.active = true;
          RainbowTrail.enabled = true;
          mySpeed *= 1.15f;
      } else {
          isMagnetic = false;
          hasDualShield = false;
          RainbowTrail.gameObject.active = false;
          RainbowTrail.enabled = false;
          mySpeed = 7000f;
      }
  }

  private enum coRoutineEnum {
      waitForInvulnerable = 1,
  }
}
