/*
 * HOLDS ONE PUBLIC FLAG, SET IN THE INSPECTOR; THE CLASS HAS NO BEHAVIOUR.
 */
using UnityEngine;

public class SimpleMeshCombineMaster : MonoBehaviour 
{
	public bool generateLightmapUV;
}
