/*
 * Reads the WASD and arrow keys each physics step and sends the resulting direction to the Player.
 * If no Player exists at Start, input is switched off and a coroutine polls for one until it
 * appears.
 */
using UnityEngine;
using System.Collections;

public class InputKeyboardController : MonoBehaviour
{
    float initUpDown;
    Player myPlayer;

    Vector3 input;
    bool isActive = true;

    GameEnums.PlayerPrefInputEnum chosenOrientation = GameEnums.PlayerPrefInputEnum.Normal;

    // Use this for initialization
    void Start()
    {
        myPlayer = GameObject.FindObjectOfType(typeof(Player)) as Player;

        if (myPlayer == null)
        {
            isActive = false;
            // Polls once a second. The loop ends on the first find, which also turns input on.
            StartCoroutine(checkForPlayer(1));
        }
    }

    IEnumerator checkForPlayer(float timeToWait)
    {
        while (!isActive)
        {
            myPlayer = GameObject.FindObjectOfType(typeof(Player)) as Player;
            if (myPlayer == null)
                isActive = false;
            else
                isActive = true;
            yield return new WaitForSeconds(timeToWait);
        }
    }

    void FixedUpdate()
    {
        if (isActive)
        {
            Vector2 vectKeyboardInput = Vector2.zero;
            // Because of the else-if chains, left keys win over right when both are held, and up
            // keys win over down.
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                vectKeyboardInput.x = -1;
            }
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                vectKeyboardInput.x = 1;
            }
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                vectKeyboardInput.y = 1;
            }
            else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            {
                vectKeyboardInput.y = -1;
            }
            if (vectKeyboardInput.magnitude > 1)
            {
                // A diagonal such as (1, 1) has length about 1.414 and becomes (0.707, 0.707), so
                // diagonals are not faster.
                vectKeyboardInput.Normalize();
            }
            // Nothing is sent when no key is down.
            if (vectKeyboardInput != Vector2.zero)
            {
                myPlayer.Move(vectKeyboardInput);
            }
        }
    }
}
