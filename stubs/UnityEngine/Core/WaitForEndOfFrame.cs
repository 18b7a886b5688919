// Stand-in for Unity's UnityEngine.WaitForEndOfFrame: resumes a coroutine at the end of the frame, after LateUpdate.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
