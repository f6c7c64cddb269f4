// Stand-in for SkeletonAnimation of Spine's Unity runtime, so that GameGlobal compiles and runs
// outside Unity. The runtime is not rebuilt: this class is empty.
public class SkeletonAnimation
{
}
