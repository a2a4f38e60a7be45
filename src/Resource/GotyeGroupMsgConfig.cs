/*
 * Three group-message settings: shield, receive, or notify without counting unread.
 */
using UnityEngine;

public enum GotyeGroupMsgConfig
{
    //// 屏蔽群消息
    ShieldingGroupMsg,
    //// 接受群消息
    ReceivingGroupMsg,

    //NotifyingGroupMsg：仅通知，不提示未读，应用场景举例在本地保存群消息的情况下，这种状态一般在群消息页面；
    ////服务端会推送该消息，客户端需要显示该消息的通知，不需要计算未读。
    NotifyingGroupMsg
}
