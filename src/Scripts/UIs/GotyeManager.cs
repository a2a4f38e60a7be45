using System;
using System.Collections.Generic;

/// <summary>
/// 亲加(Gotye)聊天室：SDK不在这里，聊天室在本进程里
/// </summary>
public class GotyeManager
{
    public static readonly GotyeManager Instance = new GotyeManager();

    //已经显示过的消息 {昵称, 内容}
    private List<string[]> oldMessages = new List<string[]>();

    //聊天室收到的新消息 "昵称||内容"，没进聊天室时为 null
    private List<string> messages;

    public void GotyeLogin()
    {
        oldMessages.Clear();
        messages = new List<string>();
    }

    public void QuitRoom()
    {
        messages = null;
    }

    public List<string[]> GetOldMessageList()
    {
        return oldMessages;
    }

    public List<string> GetMessageList()
    {
        return messages;
    }

    //自己发的消息由发送回调显示，聊天室不再回传给自己
    public void GotyeSendMessage(string msg, Action<bool> callBack)
    {
        callBack(messages != null);
    }
}
