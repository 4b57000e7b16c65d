// Stand-in for the uTools tween library (uTools): a small replacement holding the tween's start
// position, which the game reads.
using UnityEngine;

namespace uTools
{
	public class uTweenPosition : MonoBehaviour
	{
		public Vector3 from;
	}
}
