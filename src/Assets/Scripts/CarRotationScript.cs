using UnityEngine;

public class CarRotationScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // Turns 1° per frame around Y. At 60 fps that is 60°/s, a full turn every 6 s.
        transform.Rotate(0, -1f, 0);

    }


}
