/*
 * Turns device tilt into a movement vector for the Player. SetDeviceUpVector stores a reference
 * acceleration for the chosen input style and screen orientation and precomputes its forward/back
 * angle. While the controller is active, FixedUpdate measures the current angles each physics
 * step, subtracts the reference, scales and clamps the result, and calls Player.Move. LateUpdate
 * recomputes the reference whenever the landscape side changes, and Activate must be called before
 * any movement is sent.
 */
using UnityEngine;
using System;

public class InputGyroController : MonoBehaviour
{
    bool xInvert = false;
    bool yInvert = false;
    
    private Vector3 startForce;
    Vector3 newDir;
    float initUpDown;
    Player myPlayer;
    SpawnController thisSpawnController;
    private bool isActive = false;
    /// <summary>
    /// Overwritten with 4 by SetDeviceUpVector, which Start calls unconditionally.
    /// </summary>
    float sensitivityAdjust = 3f;
    Vector3 input;
    ScreenOrientation lastOrientation = ScreenOrientation.LandscapeLeft;

    GameEnums.PlayerPrefInputEnum chosenOrientation = GameEnums.PlayerPrefInputEnum.Normal;
    void Awake()
    {
        thisSpawnController = SpawnController.ThisSpawnController;
        thisSpawnController.Register(this);
    }
    // Use this for initialization
    void Start()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        myPlayer = GameObject.FindObjectOfType(typeof(Player)) as Player;
        SetDeviceUpVector(GameStateController.GetChosenInputStyle());
        setOrientationvalues();
    }

    public void Activate()
    {
        Debug.Log("Activate GYRO");
        isActive = true;
    }

    public void Deactivate()
    {
        isActive = false;
    }



    public void SetDeviceUpVector(GameEnums.PlayerPrefInputEnum _chosenOrientation)
    {
        chosenOrientation = _chosenOrientation;

        sensitivityAdjust = 4;
        startForce = getNewUp();
        // Reference angle in radians. For Normal on LandscapeLeft, (-0.6, 0, -0.8) gives
        // atan(0.75) ≈ 0.644; z is below 0, so no π is added.
        initUpDown = Mathf.Atan(startForce.x / startForce.z);
        // Adding π when z ≥ 0 keeps this angle on the same branch as the reading in FixedUpdate,
        // which follows the same rule.
        if (startForce.z >= 0)
        {
            initUpDown += Mathf.PI;
        }

    }
    Vector3 getNewUp()
    {
        switch (chosenOrientation)
        {
            case GameEnums.PlayerPrefInputEnum.Normal:
                return getNormal();
            case GameEnums.PlayerPrefInputEnum.TopDown:
                return getTopdown();
            default:
                return getNormal();
        }
    }
    Vector3 getNormal()
    {
        if (lastOrientation == ScreenOrientation.LandscapeLeft)
        {
            invert(false);

            return new Vector3(-0.6f, 0, -0.8f);
        }
        if (lastOrientation == ScreenOrientation.LandscapeLeft)
        {
            invert(false);
            return new Vector3(-0.6f, 0, -0.8f);
        }
        else if (lastOrientation == ScreenOrientation.LandscapeRight)
        {
            // On LandscapeRight the x sign of the reference flips, and invert makes FixedUpdate
            // flip both tilt axes.
            invert(true);
            return new Vector3(0.6f, 0, -0.8f);
        }
        else
            Debug.Log("No such orientation");
        return Vector3.zero;
    }
    Vector3 getTopdown()
    {

        if (lastOrientation == ScreenOrientation.LandscapeLeft)
        {
            invert(false);
            return new Vector3(-0.3f, 0, -1f);
        }
        if (lastOrientation == ScreenOrientation.LandscapeLeft)
        {
            invert(false);
            return new Vector3(-0.3f, 0, -1);
        }
        else if (lastOrientation == ScreenOrientation.LandscapeRight)
        {
            invert(true);
            return new Vector3(0.3f, 0, -1f);
        }
        else
            Debug.Log("No such orientation");
        return Vector3.zero;
    }
    private void invert(bool shouldInvert)
    {
        xInvert = shouldInvert;
        yInvert = shouldInvert;
    }

    void LateUpdate()
    {
        // Portrait is skipped, so the last landscape reference stays in use.
        if (
            Screen.orientation != ScreenOrientation.Portrait && lastOrientation != Screen.orientation
        )
        {
            lastOrientation = Screen.orientation;
            setOrientationvalues();
        }
    }
    void setOrientationvalues()
    {
        SetDeviceUpVector(chosenOrientation);
    }

    void FixedUpdate()
    {
        if (isActive)
        {
            input = Input.acceleration;

            if (input.z == 0)
            {
                // Keeps the divisions below finite when the device reads exactly zero on z.
                input.z = 0.0001f;
            }

            float curAtanUpDown = Mathf.Atan(input.x / input.z);
            float leftRightTilt = Mathf.Atan(input.y / input.z);

            if (input.z >= 0)
            {
                curAtanUpDown += Mathf.PI;
            }
            if (input.z > 0)
            {
                leftRightTilt *= -1;
            }

            // Zero when the device is held at the reference. Example on LandscapeLeft with input
            // (-0.6, 0.2, -0.8): up/down is 0, and left/right is atan(-0.25) ≈ -0.245, which times
            // 4 gives about -0.98.
            float upDownTilt = initUpDown - curAtanUpDown;

            if (xInvert)
            {
                upDownTilt *= -1;
            }
            if (yInvert)
            {
                leftRightTilt *= -1;
            }


            newDir.x = leftRightTilt;
            newDir.y = upDownTilt;
            newDir *= sensitivityAdjust;

            // Clamps the vector to length 1, so a combined tilt beyond about 0.25 rad does not
            // move the player faster.
            if (newDir.magnitude > 1)
            {
                newDir.Normalize();
            }
            myPlayer.Move(newDir);
        }
    }
}
