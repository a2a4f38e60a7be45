/*
 * Two group kinds, public and private, valued 0 and 1.
 */
using UnityEngine;

public enum GotyeGroupType
{
    GotyeGroupTypePublic,

    GotyeGroupTypePrivate

}
