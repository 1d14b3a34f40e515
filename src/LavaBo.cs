/*
 * Each frame, scrolls the lava material's main texture horizontally at Layer1Speed/100 offset
 * units per second.
 */
using UnityEngine;

public class LavaBo : MonoBehaviour {

    public GameObject Lava;
    private Material LavaMat;
    public float Layer1Speed;

    void Start() {
        LavaMat = Lava.renderer.material;

        Layer1Speed /= 100;
    }

    // Update is called once per frame
    void Update() {
        // Subtracting right times -1 moves the offset in the +x direction.
        LavaMat.mainTextureOffset = LavaMat.mainTextureOffset-Vector2.right*Layer1Speed*Time.deltaTime*-1;
    }
	
}
