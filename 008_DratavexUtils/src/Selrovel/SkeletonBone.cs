/*
 * Holds a bone's name and its parent bone's name, both fixed when it is constructed.
 */
namespace Dratavex.Utils.Selrovel
{
	public class SkeletonBone
	{
		public SkeletonBone(string boneName, string parentBoneName)
		{
			BoneName = boneName;
			ParentBoneName = parentBoneName;
		}

		public string BoneName { get; private set; }
		public string ParentBoneName { get; private set; }
	}
}
