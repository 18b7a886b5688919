// Stand-in for Unity's UnityEngine.YieldInstruction: the base of what a coroutine may yield.
namespace UnityEngine
{
    public class YieldInstruction { }
}
