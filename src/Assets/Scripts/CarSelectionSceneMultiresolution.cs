using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour
{

    private GUITexture texture1, texture2;

    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        texture1 = GameObject.FindGameObjectWithTag("bg1").guiTexture;
        // Offsetting the inset by half the screen centres a full-screen texture on the object's
        // position.
        Rect oldPixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
        texture1.pixelInset = oldPixelInset;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
