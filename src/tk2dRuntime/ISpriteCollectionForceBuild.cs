/*
 * Lets implementers report whether they use a given sprite collection and force a build.
 */
namespace tk2dRuntime
{
public interface ISpriteCollectionForceBuild
{
	bool UsesSpriteCollection( tk2dSpriteCollectionData spriteCollection );
	void ForceBuild();
}
}
