/// <summary>
/// The gun's state shared with its reload animation and click: the gun raises reloadanim when it
/// reloads, and anims and soundss clear it a frame after they react.
/// </summary>
public class MSPFps
{
    public static bool reloadanim;
}
