using UnityEngine;
using UnityEngine.UI;

public class GeneralMessage : MonoBehaviour {
	public Text Message;

	public float ShowTime = 2f;

	public void SetMessage(string msg)
	{
		Message.text = msg;
		Destroy (gameObject, ShowTime);
	}
}
