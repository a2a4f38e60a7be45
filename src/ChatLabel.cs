/*
 * Shows a speaker name and message text in a chat line.
 */
using UnityEngine;

public class ChatLabel : MonoBehaviour {

    public UILabel NameLabel;

    public UILabel ChatUILabel;

    public void Init(string name,string chat)
    {
        NameLabel.text = name;
        ChatUILabel.text = chat;
    }
}
