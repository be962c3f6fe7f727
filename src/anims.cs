using UnityEngine;

public class anims : MonoBehaviour {

	bool played;

	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
        // The flag is cleared a frame after this reacts, so soundss, which watches it too, sees it
        // whichever of the two updates first.
        if (MSPFps.reloadanim == true)
        {
            if (!played)
                animation.Play("Reload");
            else
                MSPFps.reloadanim = false;
            played = !played;
        }
        else
            played = false;
       

	}
}
