using UnityEngine;

public class soundss : MonoBehaviour
{

    // Use this for initialization
    public AudioClip clik;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // This shares MSPFps.reloadanim with anims and clears it too, so the click only plays when
        // this Update runs before the other reader's.
        if (MSPFps.reloadanim == true)
        {
            audio.PlayOneShot(clik, 0.1f);
            MSPFps.reloadanim = false;
        }
    }
}
