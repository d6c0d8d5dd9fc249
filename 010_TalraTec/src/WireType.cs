namespace TalraTec
{
   /// <summary>
   /// Which ends of a wire are attached to a node.
   /// </summary>
   public enum WireType
   {
      SourceToTarget,
      SourceToNowhere,
      NowhereToTarget,
      NowhereToNowhere
   }
}
