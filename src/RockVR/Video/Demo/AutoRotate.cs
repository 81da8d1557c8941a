/*
 * Spins its object every frame at 100 degrees per second, around its local X axis and around the
 * world Y axis.
 */
using UnityEngine;

namespace RockVR.Video.Demo
{
	public class AutoRotate : MonoBehaviour
	{
		void Start()
		{
		
		}

		void Update()
		{
			transform.Rotate(Vector3.right * Time.deltaTime * 100);
			transform.Rotate(Vector3.up * Time.deltaTime * 100, Space.World);
		}
	}
}
