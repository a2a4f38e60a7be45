using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingDlg : MonoBehaviour {

	public Text LoadingTxt;

	public void Awake(){
		
		StartCoroutine (PlayLoadingTxt ());
	}

	IEnumerator PlayLoadingTxt(){
		while (true) {
			LoadingTxt.text = "正在获取信息。 ";
			yield return new WaitForSeconds (0.2f);
			LoadingTxt.text = "正在获取信息。。 ";
			yield return new WaitForSeconds (0.2f);
			LoadingTxt.text = "正在获取信息。。。 ";
			yield return new WaitForSeconds (0.2f);
			LoadingTxt.text = "正在获取信息 ";
			yield return new WaitForSeconds (0.2f);
		}
	}
}
