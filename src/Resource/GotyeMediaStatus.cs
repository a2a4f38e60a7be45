/*
 * Six message states valued 0 to 5 in order, with the same names, order and values as
 * GotyeMessageStatus.
 */
using UnityEngine;

public enum GotyeMediaStatus
{
    GotyeMessageStatusCreated,      //对应Android和iOS端中的Created
    GotyeMessageStatusUnread,       //对应Android和iOS端中的Unread
    GotyeMessageStatusRead,         //对应Android和iOS端中的Read               
    GotyeMessageStatusSending,      //对应Android和iOS端中的uploading
    GotyeMessageStatusSent,         //对应Android和iOS端中的uploaded
    GotyeMessageStatusSendingFailed //对应Android和iOS端中的uploadfailed
}
