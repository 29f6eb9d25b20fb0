using System;

/// <summary>
/// The swipe control under the name Example3D2 asks for; left unset up, it takes the whole screen.
/// </summary>
[Serializable]
public class SwipeControlFor3D : SwipeControl
{
}
