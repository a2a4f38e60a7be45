/*
 * Behavior Designer shared variable holding a ControllerBase; the implicit operator wraps a plain
 * controller in a new instance.
 */
using System;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedControllerBase : SharedVariable<ControllerBase>
    {
        public static implicit operator SharedControllerBase(ControllerBase value) { return new SharedControllerBase { mValue = value }; }
    }
}
