using UnityEngine;

/// <summary>
/// The supercoin explosion: a pooled TimeKiller that also plays its particles when handed out.
/// </summary>
public class FX_Shape_Explosion : TimeKiller {

	public void ResetAndPlay () {
		Reset ();
		PlayParticles ();
	}
}
