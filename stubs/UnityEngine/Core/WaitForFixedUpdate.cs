// Stand-in for Unity's UnityEngine.WaitForFixedUpdate: resumes a coroutine on the next frame.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
