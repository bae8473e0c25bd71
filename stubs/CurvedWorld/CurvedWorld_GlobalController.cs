// Plain stand-in for Curved World's global controller: it only holds the global Y bend that a
// renderer's shaders would read.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	public class CurvedWorld_GlobalController : MonoBehaviour
	{
		public float _V_CW_Y_Bend_Size_GLOBAL;
	}
}
