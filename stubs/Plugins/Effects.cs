// Stand-in for the image-effect and trail plug-ins the game's camera and blade carry (Unity's Pro
// image effects BlurEffect, GrayscaleEffect, GlowEffect; Colorful's CC_RadialBlur; the
// MeleeWeaponTrail script), written from the game's callers. Nothing is drawn: each behaviour only
// holds what the scripts set on it (enabled from Behaviour, glowIntensity, Emit).
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}

public class GrayscaleEffect : MonoBehaviour
{
}

public class GlowEffect : MonoBehaviour
{
	public float glowIntensity = 1.5f;
}

public class CC_RadialBlur : MonoBehaviour
{
}

public class MeleeWeaponTrail : MonoBehaviour
{
	bool _emit = true;

	public bool Emit {
		get { return _emit; }
		set { _emit = value; }
	}
}
