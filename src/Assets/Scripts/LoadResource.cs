using UnityEngine;

public class LoadResource : MonoBehaviour
{
		public static T GetResource<T> (string texturePath) where T : UnityEngine.Object
		{
				T res = null;
				try {
						res = Resources.Load<T> (texturePath);
				} catch (System.Exception ex) {
						Debug.LogException (ex);
				}

				if (res == null) {
						Debug.Log ("resource\"" + texturePath + "\" is not exist！");
				}
				return res;
		}
}
