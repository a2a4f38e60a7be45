using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
	[AddComponentMenu("")] // hides the class from AddComponent menu
	public class ActRotatorExample : MonoBehaviour
	{
		[Range(1, 100)] public float speed = 5f;

		void Update()
		{
			// Scaling by deltaTime makes speed degrees per second, independent of frame rate.
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
