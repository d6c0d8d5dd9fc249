namespace JalleNix
{
    /// <summary>
    /// Action types the scene validator checks for. Cyclic loops are only a problem among control
    /// nodes, which run at once without waiting, so None stands for the control type.
    /// </summary>
    public static class LogicNodeActionType
    {
        public const LogicNode.ActionType None = LogicNode.ActionType.Control;
    }
}
