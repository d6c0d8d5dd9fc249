/*
 * Lists the families a logic node can belong to; node classes report theirs through a static
 * GetNodeFamilyType method.
 */
using System;

namespace JalleNix
{
    public class NodeFamily
    {
        #region Nested type: Type
        
        public enum Type
        {
            SceneLimits,
        	EntityWatch,
        	LogicWatch,
        	InteractionControl,
        	InputOutput,
        	EntityControl,
        	PureLogic,
        	CutScene,
        	Unknown
        }

        #endregion
    }
}
