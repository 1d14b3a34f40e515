/*
 * Picks the input method at scene start. On editor and web-player platforms it creates a keyboard
 * controller and leaves tilt and joystick alone. On other platforms it reads the saved input style
 * and switches on either the tilt controller or the on-screen joystick. TiltChoosen records which
 * of those two is live, and ChooseTilt and ChooseJoystick swap devices only when it says the other
 * one is active.
 */
using UnityEngine;

public class InputMetaController : MonoBehaviour
{
    Joystick myJoystick;
    /// <summary>
    /// True while tilt is the live device. ChooseTilt acts only when this is false, and
    /// ChooseJoystick only when it is true.
    /// </summary>
    bool TiltChoosen = true;
    InputGyroController myGyro;
    SpawnController thisSpawnController;
    Rect PixelInsetLeft;
    Rect PixelInsetRight;
    bool KeyboardOverrideInEditor = true;

    void Awake()
    {
        Debug.Log("METACONTROLLER IS ON " + gameObject.name);
    }
    // Use this for initialization
    void Start()
    {
        thisSpawnController = SpawnController.ThisSpawnController;
        thisSpawnController.Register(this);
        myJoystick = (Joystick)GameObject.FindObjectOfType(typeof(Joystick));
        myGyro = (InputGyroController)GameObject.FindObjectOfType(typeof(InputGyroController));


        // Without a joystick the insets stay empty and the Choose methods skip the device swap,
        // though they still fade the game in and save the style.
        if (myJoystick != null)
            initRects();

        GameEnums.PlayerPrefInputEnum _chosenInput = GameStateController.GetChosenInputStyle();
        // Any style other than the three joystick values counts as tilt.
        TiltChoosen = isTiltChosen(_chosenInput);

        if (Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsWebPlayer ||
            Application.platform == RuntimePlatform.OSXWebPlayer
)
        {
            ChooseKeyboard();
        }
        else
        {
            KeyboardOverrideInEditor = false;
        }

        if (!KeyboardOverrideInEditor)
        {
            if (TiltChoosen)
            {
                // Set to the opposite value first so that ChooseTilt's guard passes and the gyro
                // is actually activated; the joystick branch below uses the same step.
                TiltChoosen = false;
                ChooseTilt(_chosenInput);
            }
            else
            {
                TiltChoosen = true;
                ChooseJoystick();
            }
        }
        else
        {
            // With the keyboard in use, false means a later ChooseTilt will switch to tilt, while
            // ChooseJoystick will not swap devices.
            TiltChoosen = false;
        }
    }

    public void OverrideKeyboard()
    {
        TiltChoosen = false;
    }

    private void initRects()
    {
        PixelInsetLeft = getJoystickValuesLeft(myJoystick.SizePercent, myJoystick.PosPercent);
        PixelInsetRight = getJoystickValuesRight(myJoystick.SizePercent, myJoystick.PosPercent);
    }
    Rect getJoystickValuesRight(float _sizePercent, float _posPercent)
    {
        Rect returnValue = getPixelValues(_sizePercent, _posPercent);
        // Mirrors the inset to the right edge: with screen width 960, x 32 and size 128, x becomes
        // 960 − 32 − 128 = 800.
        returnValue.x = Screen.width - returnValue.x - returnValue.width;
        return returnValue;
    }
    public static Rect getJoystickValuesLeft(float _sizePercent, float _posPercent)
    {
        Rect returnValue = getPixelValues(_sizePercent, _posPercent);
        return returnValue;
    }
    public static Rect getPixelValues(float _sizePercent, float _posPercent)
    {
        Rect returnValue = new Rect();
        // Both position and size are percentages of screen height, which keeps the joystick
        // square. Height 640, pos 5 and size 20 give x = y = 32 and width = height = 128.
        float tempPost = _posPercent / 100 * Screen.height;
        returnValue.x = tempPost;
        returnValue.y = tempPost;

        tempPost = _sizePercent / 100 * Screen.height;
        returnValue.width = tempPost;
        returnValue.height = tempPost;

        return returnValue;
    }
    private bool isTiltChosen(GameEnums.PlayerPrefInputEnum _playerPrefInputEnum)
    {
        if (_playerPrefInputEnum == GameEnums.PlayerPrefInputEnum.JoystickLeft ||
            _playerPrefInputEnum == GameEnums.PlayerPrefInputEnum.JoystickRight ||
            _playerPrefInputEnum == GameEnums.PlayerPrefInputEnum.Joystick
            )
            return false;
        else
            return true;
    }
    internal void ChooseKeyboard()
    {
        Debug.Log("KeyboardController instantiate");
        GameObject _KeyboardController = new GameObject();
        _KeyboardController.AddComponent<InputKeyboardController>();
        _KeyboardController.name = "KeyBoardController";
    }
    internal void ChooseJoystick()
    {
        BackgroundController _myBackgroundController = GameObject.FindObjectOfType(typeof(BackgroundController)) as BackgroundController;
        if (_myBackgroundController != null)
        {
            _myBackgroundController.FadeInGame(true);
        }
        if (myJoystick != null && TiltChoosen)
        {
            TiltChoosen = false;
            myGyro.Deactivate();
            myJoystick.Activate();
            
        }
        // Saves the generic Joystick style, not JoystickLeft or JoystickRight.
        GameStateController.SetChosenOrientation(GameEnums.PlayerPrefInputEnum.Joystick);
    }
    internal void ChooseTilt(GameEnums.PlayerPrefInputEnum _chosenInput)
    {
        BackgroundController _myBackgroundController = GameObject.FindObjectOfType(typeof(BackgroundController)) as BackgroundController;
        if (_myBackgroundController != null)
        {
            _myBackgroundController.FadeInGame(true);
        }

        if (myJoystick != null && !TiltChoosen)
        {
            TiltChoosen = true;
            myGyro.Activate();
            myJoystick.Deactivate();
        }
        // Saves the exact tilt style passed in.
        GameStateController.SetChosenOrientation(_chosenInput);
    }
    void setPosition(GameEnums.PlayerPrefInputEnum _chosenInput)
    {
        // Any style other than JoystickLeft places the joystick on the right.
        if (_chosenInput == GameEnums.PlayerPrefInputEnum.JoystickLeft)
            myJoystick.SetNewPos(PixelInsetLeft);
        else
            myJoystick.SetNewPos(PixelInsetRight);
    }

}
