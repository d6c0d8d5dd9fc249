/*
 * Lists the four sides of a node's border.
 */
namespace TalraTec
{
   public enum NodeBorder
   {
      Top,
      Bottom,
      Left,
      Right,
   }
}
