using UnityEngine;
using UnityEngine.UI;

public class GeneralDlg : MonoBehaviour {
	public delegate void OnClickEvent();

	public Text Prompt;

	public Button YesBtn;

	public Button NoBtn;

	private OnClickEvent m_yesEvent;

	private OnClickEvent m_noEvent;

	public void Awake()
	{
		YesBtn.onClick.AddListener (OnClickYes);
		NoBtn.onClick.AddListener (OnClickNo);
	}

	public void PopupYesNoDialog(string _prompt, OnClickEvent _yesEvent, OnClickEvent _noEvent)
	{
		Prompt.text = _prompt;
		m_yesEvent = _yesEvent;
		m_noEvent = _noEvent;
		NoBtn.gameObject.SetActive (true);
	}

	public void PopupConfirmDialog(string _prompt, OnClickEvent _confirmEvent)
	{
		Prompt.text = _prompt;
		m_yesEvent = _confirmEvent;
		m_noEvent = null;
		NoBtn.gameObject.SetActive (false);
	}

	void OnClickYes()
	{
		Destroy (gameObject);
		if (m_yesEvent != null)
			m_yesEvent ();
	}

	void OnClickNo()
	{
		Destroy (gameObject);
		if (m_noEvent != null)
			m_noEvent ();
	}
}
