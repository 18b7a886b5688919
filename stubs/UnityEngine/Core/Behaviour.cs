// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled/disabled (OnEnable/OnDisable).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Lifecycle.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => enabledValue && go != null && !destroyed && go.activeInHierarchy;
    }
}
