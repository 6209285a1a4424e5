// Stand-in for the Standard Assets image effect BloomOptimized (UnityStandardAssets.ImageEffects), a
// renderer effect: a behaviour that can be enabled and disabled; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour { }
}
