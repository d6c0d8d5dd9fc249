/*
 * Marks whether a wire contact is the source or the target.
 */
namespace TalraTec
{
   public enum WireContactType
   {
      Source,
      Target
   }
}
