using UnityEngine;

public class anims : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
        // Whichever script reads the flag first in a frame clears it, so if anims and soundss both
        // watch it, only one of them reacts.
        if (MSPFps.reloadanim == true)
        {
            animation.Play("Reload");
            MSPFps.reloadanim = false;
        }
       

	}
}
