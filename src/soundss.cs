using UnityEngine;

public class soundss : MonoBehaviour
{

    // Use this for initialization
    public AudioClip clik;
    bool played;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared a frame after this reacts, so anims, which watches it too, sees it
        // whichever of the two updates first.
        if (MSPFps.reloadanim == true)
        {
            if (!played)
                audio.PlayOneShot(clik, 0.1f);
            else
                MSPFps.reloadanim = false;
            played = !played;
        }
        else
            played = false;
    }
}
